using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class InputText : MonoBehaviour
{
    //输入框
    private InputField _inputText;
    //Text的值
    private string _text;
    //是否已经输入
    private bool _isInput;

    /// <summary>
    /// 返回文本
    /// </summary>
    /// <returns> 文本</returns>
    public string Text()
    {
        // Returns null until the first edit, then the last edit.
        if (_isInput)//如果已经输入
        {
            return _text;
        }
        return null;
    }
    

    // Use this for initialization
    void Start ()
    {
        _inputText=GetComponent<InputField>();
        _inputText.onEndEdit.AddListener(Input_End);
    }


    /// <summary>
    /// 输入框结束编辑时触发的事件
    /// </summary>
    /// <param name="text"></param>
    public void Input_End(string text)
    {
        // Empty input is ignored, so an earlier value can still be read.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        _isInput = true;
        _text = text;
    }

    public void SetInputFiledNull()
    {
        // Does not reset _isInput or _text.
        _inputText.text = "";
    }
}
