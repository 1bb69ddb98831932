using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Base class that hooks the Button click to OnClick. Subclasses that define their own Start must
/// call base.Start.
/// </summary>
public class IsClickButton : MonoBehaviour
{

    // Use this for initialization
    protected void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
	}

    /// <summary>
    /// 给子类复写
    /// </summary>
    protected virtual void OnClick()
    {

    }
}
