/*
 * Appends each string set through Data, plus a newline, to its accumulated text and shows all of
 * it in the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowOnText : MonoBehaviour
{

    /// <summary>
    /// 数据印入接口
    /// </summary>
    public string Data
    {
        set
        {
            value += "\n";
            // data starts null, and null + "x\n" is "x\n".
            data += value;
            Debug.Log(data);
            ShowContent();
        }
    }
    

    private Text Show;
    private string data;

    // Use this for initialization
    void Start ()
    {
        Show = GetComponent<Text>();


    }

    private void ShowContent()
    {
        Show.text = data;
    }

}
