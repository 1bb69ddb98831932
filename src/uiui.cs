using UnityEngine;

/// <summary>
/// Level UI. Playermove calls displaycheckui through the static instance when the level is won.
/// </summary>
public class uiui : MonoBehaviour
{
    public GameObject checkui;
    public static uiui instance;

    void Awake()
    {
        instance = this;
    }

    public void displaycheckui()
    {
        checkui.SetActive(true);
    }
}
