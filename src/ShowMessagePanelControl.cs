/*
 * Switches the chat window between its panels: the synthesize, friend and team scroll views and a
 * tip text. Setting the static Controler marks a switch only when the value changes, and Update
 * then applies it once. Start finds the children by name, shows the synthesize view and sets the
 * value without marking a switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMessagePanelControl : MonoBehaviour
{ 
    private GameObject SythesizePanel;
    private GameObject FriendPanel;
    private GameObject TeamPanel;
    private GameObject tipText;

    /// <summary>
    /// Static so other scripts can reach the send-button panel. Only value 1 turns it on, and no
    /// case turns it off.
    /// </summary>
    public static GameObject SendPanel;

    public static int Controler
    {
        set {
            // Example: with 1 current, setting 2 marks a switch, and setting 2 again is ignored.
            if (controler == value)
            {
                return;
            }
            
            controler = value;
            isSwitch = true;

        }
    }
    private static int controler = 1;

    private static bool isSwitch = false;

    void Start()
    {
        SythesizePanel = transform.Find("SythesizeShowScrollView").gameObject;
        FriendPanel = transform.Find("FriendShowScrollView").gameObject;
        TeamPanel = transform.Find("TeamShowScrollView").gameObject;
        SendPanel = transform.Find("SendButtonPanel").gameObject;
        tipText = transform.Find("TipSlectFriendText").gameObject;

        SythesizePanel.SetActive(true);
        FriendPanel.SetActive(false);
        TeamPanel.SetActive(false);
        tipText.SetActive(false);
        controler = 1;
    }
    void Update()
    {
        if (isSwitch)
        {
            isSwitch = false;
            Switch();
        }
        
    }

    private void Switch()
    {
        // 1 shows synthesize, 2 friends, 3 team and 0 the tip; any other value changes nothing.
        switch (controler)
        {
            case 1:
                {
                    SythesizePanel.SetActive(true);
                    SendPanel.SetActive(true);
                    FriendPanel.SetActive(false);
                    TeamPanel.SetActive(false);
                    tipText.SetActive(false);
                    break;
                }
            case 2:
                {
                    SythesizePanel.SetActive(false);
                    FriendPanel.SetActive(true);
                    TeamPanel.SetActive(false);
                    tipText.SetActive(false);
                    break;
                }
            case 0:
                {
                    SythesizePanel.SetActive(false);
                    FriendPanel.SetActive(false);
                    TeamPanel.SetActive(false);
                    tipText.SetActive(true);
                    break;
                }
            case 3:
                {
                    SythesizePanel.SetActive(false);
                    FriendPanel.SetActive(false);
                    TeamPanel.SetActive(true);
                    tipText.SetActive(false);
                    break;
                }
        }
        
    }
}
