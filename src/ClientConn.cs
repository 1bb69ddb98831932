/*
 * Keeps one TCP connection to the server across scene loads. Start connects and begins an
 * asynchronous receive loop. Each completed read is split into command code and body, handed to
 * CommandManage, and then the next read begins. The callback runs off the main thread, so a scene
 * change is requested through the static isSwitchScene flag, which Update polls and clears.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClientConn : MonoBehaviour
{
    public byte[] ReceiveMessage
    {
        get { return _receiveMessage; }
    }

    public int Count
    {
        get { return count; }
    }

    #region 数据字段

    private string _serverIP = "127.0.0.1";
    private int _serverPort = 1234;
    private const int BUFFER_SIZE = 1024;
    private Socket _clientSocket;
    private byte[] _receiveMessage = new byte[BUFFER_SIZE];
    private int count;

    #endregion

    /// <summary>
    /// 无需线程，用异步自带的线程
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(this);
        Debug.Log("客户端启动成功");
        Connetion();
        _clientSocket.BeginReceive(_receiveMessage, 0, BUFFER_SIZE, SocketFlags.None, ReceiveServerMessage, null);
    }

    /// <summary>
    /// Set by CommandManage after a successful login or register reply; Update loads MainScene once
    /// and resets it.
    /// </summary>
    public static bool isSwitchScene = false;
    void Update()
    {
        if (isSwitchScene)
        {
            isSwitchScene = false;
            SceneManager.LoadScene("MainScene");
        }
    }

    /// <summary>
    /// 客户端连接
    /// </summary>
    private void Connetion()
    {
        try
        {
            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _clientSocket.Connect(_serverIP, _serverPort);
            Debug.Log("服务器连接成功");
        }
        catch (Exception)
        {
            Debug.Log("服务器连接失败");
        }
    }

    /// <summary>
    /// 发送服务器消息
    /// </summary>
    /// <param name="str">发送的消息</param>
    public void SendServerMessage(string str)
    {
        try
        {
            byte[] sendMessage = Encoding.Default.GetBytes(str);
            _clientSocket.Send(sendMessage);
        }
        catch (Exception)
        {
            Debug.Log("发送失败");
        }
    }

    public void SendServerMessage(byte[] _sendMessage)
    {
        try
        {
            _clientSocket.Send(_sendMessage);
        }
        catch (Exception)
        {
            Debug.Log("发送失败");
        }
    }

    /// <summary>
    /// 异步接收服务器消息
    /// </summary>
    private void ReceiveServerMessage(IAsyncResult ar)
    {
        try
        {
            Debug.Log("异步接收开始");
            // count is the number of bytes read; zero means the server closed the connection.
            count = _clientSocket.EndReceive(ar);
            if (count == 0)
            {
                _clientSocket.Close();
                return;
            }

            //读取功能代码
            int type = AnalyzeProtocol.decodHeadBtyes(_receiveMessage);
            // The code is read from the whole buffer but the body only from the first count bytes,
            // so a read of 9 bytes gives the code from bytes 0–3 and a 5-byte body.
            byte[] _receiveMessagePart = AnalyzeProtocol.decodContendBtyes(_receiveMessage.Take(count).ToArray());
            /*==============   这里往不同的地方填字符串     ================*/

            CommandManage.CommManage(type, _receiveMessagePart);           
            //清除数据
            Array.Clear(_receiveMessage, 0, BUFFER_SIZE);
            // Clearing before the next read leaves zeros past each new count, and the code read
            // sees those zeros when a message is shorter than 4 bytes.
            _clientSocket.BeginReceive(_receiveMessage, 0, BUFFER_SIZE, SocketFlags.None, ReceiveServerMessage, null);
        }
        catch (Exception)
        {
            // Any exception from the read or from CommandManage, such as an unparsable login
            // reply, ends here and closes the socket without starting another read.
            _clientSocket.Shutdown(SocketShutdown.Both);//断开客户端连接
            _clientSocket.Close();
        }
    }
}
