/*
 * Splits a received message into its leading 4-byte command code and the body bytes after it.
 */
using System;
using System.Linq;

public class AnalyzeProtocol
{
    //解析功能代码
    public static int decodHeadBtyes(byte[] bts)
    {
        return BitConverter.ToInt32(bts.Take(4).ToArray(), 0);
    }
    //解析数据内容
    public static byte[] decodContendBtyes(byte[] bts)
    {
        return bts.Skip(4).ToArray();
    }
}
