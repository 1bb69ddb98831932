/*
 * Base class that caches its Toggle and forwards each value change, with the new on state, to the
 * overridable OnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class IsClickToggle : MonoBehaviour
{
    protected Toggle _toggle;

    // Use this for initialization
    protected void Start ()
    {
        _toggle = GetComponent<Toggle>();
        _toggle.onValueChanged.AddListener(OnClick);
	}


    protected virtual void OnClick(bool value)
    {
        Debug.Log("OnClick");
    }
}
