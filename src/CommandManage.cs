/*
 * Decodes a message body as UTF8 and dispatches on the command code to the login, register, chat
 * and friend-list handlers. Codes outside 1–5 are ignored. Handlers store results in static fields
 * read elsewhere. Login, register and private chat throw on bodies they cannot parse, and
 * ClientConn's receive callback catches these exceptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class CommandManage
{
    /// <summary>
    /// 协议 通讯管理员
    /// </summary>
    /// <param name="command">功能代码</param>
    /// <param name="data">数据内容</param>
    public static void CommManage(int command, byte[] data)
    {
   
        // The body is decoded as UTF8.
        string strData = System.Text.Encoding.UTF8.GetString(data);
        /* 通讯管理
         * command  id号
         *    1      登录协议 
         *    2      注册协议
         *    3      全区聊天协议  
         *    4      私聊协议 
         *    5      好友列表
         * strData 数据
         */
        switch (command)
        {
            //登录
            case 1:
                {
                    Login(strData);
                    break;
                }
            //注册
            case 2:
                {
                    Register(strData);
                    break;
                }
            //全区聊天
            case 3:
                {
                    ALLManChat(strData);
                    break;
                }
            //私聊
            case 4:
                {
                    PrivateManChat(strData);
                    break;
                }
            //好友列表
            case 5:
                {
                    Friend(strData);
                    break;
                }

        }
    }

    /// <summary>
    /// The body is "name&amp;text", so "alice&amp;hi" is shown as "alice: hi". A body without
    /// '&amp;' throws at index 1.
    /// </summary>
    private static void PrivateManChat(string strData)
    {
        string[] strDataArray = strData.Split(new char[] { '&' });
        strData = strDataArray[0] + ": " + strDataArray[1];
        ReceiveMessage.WeChat = strData;
        Debug.Log(strData);
    }
    /// <summary>
    /// 好友列表更新
    /// </summary>
    /// <param name="strData"></param>
    private static void Friend(string strData)
    {
        // Split keeps empty entries, so "a&b&" yields three names, the last one empty.
        LoadFriend.NameArray = strData.Split(new char[] { '&' });
    }

    /// <summary>
    /// The body must be an integer. "1" requests the MainScene switch, other numbers log an error,
    /// and non-numeric text throws FormatException. Register follows the same rule.
    /// </summary>
    private static void Login(string strData)
    {

        if (Convert.ToInt32(strData) == 1)
        {
            ClientConn.isSwitchScene = true;
        }
        else
        {
            Debug.Log("登录错误");
        }
    }
    private static void Register(string strData)
    {
        if (Convert.ToInt32(strData) == 1)
        {
            ClientConn.isSwitchScene = true;
        }
        else
        {
            Debug.Log("注册错误");
        }
    }

    private static void ALLManChat(string strData)
    {
        // Whole-area chat text is stored as received, without splitting.
        ReceiveMessage.WeChat = strData;
        Debug.Log(strData);
    }

}
