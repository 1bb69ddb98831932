/*
 * Sets its flag only for the length of the Login_UI.Dispose call, so Dispose can tell which of the
 * two buttons was clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_LoginAndRegister : MonoBehaviour
{

    
    public bool BtnStatue
    {
        get
        {
            return btnStatue;
        }
    }

    private bool btnStatue = false;
    

    // Use this for initialization
    void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
	}

    private void OnClick()
    {
        btnStatue = true;
        Login_UI.Dispose();
        btnStatue = false;
    }

}
