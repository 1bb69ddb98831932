/*
 * Builds outgoing messages as a 4-byte command code from BitConverter, in the machine's byte
 * order, followed by encoded text. AnalyzeProtocol splits received bytes the same way. Both
 * overloads copy the two arrays end to end into one new array.
 */
using System.Text;
using System;

public class AddProtocol
{
    /// <summary>
    /// 功能代码+文本组合器
    /// </summary>
    public static byte[] IncodeCommand(int type, params string[] str)
    {
        // Each string is followed by '&', so ("bob", "pw") gives "bob&pw&". With no strings, the
        // message is only the 4 code bytes. This overload encodes with Encoding.Default, the other
        // with UTF8.
        StringBuilder sendHead = new StringBuilder();

        foreach (string item in str)
        {
            sendHead.Append(item);
            sendHead.Append("&");
        }
        string contend = sendHead.ToString();
        byte[] byteType = BitConverter.GetBytes(type);
        byte[] byteContend = Encoding.Default.GetBytes(contend);
        byte[] sum = new byte[byteType.Length + byteContend.Length];

        for (int i = 0; i < byteType.Length; i++)
        {
            sum[i] = byteType[i];
        }
        for (int i = 0; i < byteContend.Length; i++)
        {
            sum[i + byteType.Length] = byteContend[i];
        }
        return sum;
    }

    /// <summary>
    /// 功能代码+组织体组合器（强类型使用型）
    /// </summary>
    public static byte[] IncodeCommand(int type, string contend)
    {
        byte[] byteSum;
        byte[] byteType = BitConverter.GetBytes(type);
        byte[] byteContend = Encoding.UTF8.GetBytes(contend);

        byteSum = new byte[byteType.Length + byteContend.Length];

        for (int i = 0; i < byteType.Length; i++)
        {
            byteSum[i] = byteType[i];
        }
        for (int i = 0; i < byteContend.Length; i++)
        {
            byteSum[i + byteType.Length] = byteContend[i];
        }
        return byteSum;
    }
}
