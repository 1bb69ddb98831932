/*
 * Reads an image file as bytes or Base64 and writes Base64 data back out as a PNG file. Paths are
 * joined to Application.dataPath without a separator, so imagePath needs a leading '/'.
 */
using System.IO;
using System;
using UnityEngine;
/// <summary>
/// 将Image图像转化为数组 以及 数组还原为Image
/// </summary>
public class ConvertImage2Byte
{

    //从Image的路径将Image转化为数组
    private byte[] ImageToBytes(string imagePath)
    {
        string path = Application.dataPath + imagePath;
        return File.ReadAllBytes(path);
    }
    //将Image转化为Base64字符串
    private string ImageToBase64(string imageFileName)
    {
        byte[] sbt = ImageToBytes(imageFileName);
        return Convert.ToBase64String(sbt);
    }
    //将Bate64编码的Image数据还原为Image
    private void Base64ToSaveImage(string base64)
    {
        byte[] a = Convert.FromBase64String(base64);
        string path = Application.dataPath + "/Base64ToSaveImage.png";
        File.WriteAllBytes(path, a);
    }
}
