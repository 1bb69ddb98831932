using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A friend list from the socket thread waits in NameArray until Update shows it in the Text on
/// this object, a name a line.
/// </summary>
public class LoadFriend : MonoBehaviour
{
    public static string[] NameArray;

    void Update()
    {
        string[] names = Interlocked.Exchange(ref NameArray, null);
        if (names != null)
        {
            GetComponent<Text>().text = string.Join("\n", names);
        }
    }
}
