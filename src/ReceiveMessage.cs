using System.Threading;
using UnityEngine;

/// <summary>
/// Chat text from the socket thread waits in WeChat until the main thread's Update hands it to the
/// ShowOnText on this object.
/// </summary>
public class ReceiveMessage : MonoBehaviour
{
    public static string WeChat;

    void Update()
    {
        string message = Interlocked.Exchange(ref WeChat, null);
        if (message != null)
        {
            GetComponent<ShowOnText>().Data = message;
        }
    }
}
