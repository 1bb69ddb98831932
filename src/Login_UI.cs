/*
 * Reads username and password from the InputText fields tagged Code and PassWord. It sends them as
 * command 1 when the login button is the one clicked, or as command 2 for register, then stores
 * the username in UserInfor.
 */
using UnityEngine.UI;
using UnityEngine;

public class Login_UI
{
    public static void Dispose()
    {
       
        
        // Text() returns null until the field is first edited.
        string username = GameObject.FindGameObjectWithTag("Code").GetComponent<InputText>().Text();
        string password = GameObject.FindGameObjectWithTag("PassWord").GetComponent<InputText>().Text();
        if (GameObject.FindGameObjectWithTag("BtnLogin").GetComponent<Btn_LoginAndRegister>().BtnStatue)
        {

            // Text() gives null for an unedited field and Append adds nothing for null, so two
            // unedited fields send just "&&".
            byte[] sendMessage = AddProtocol.IncodeCommand(1, username, password);
            GameObject.FindGameObjectWithTag("ClientConn").GetComponent<ClientConn>().SendServerMessage(sendMessage);
        }
        if (GameObject.FindGameObjectWithTag("BtnRegister").GetComponent<Btn_LoginAndRegister>().BtnStatue)
        {
            
            
            byte[] sendMessage = AddProtocol.IncodeCommand(2, username, password);
            GameObject.FindGameObjectWithTag("ClientConn").GetComponent<ClientConn>().SendServerMessage(sendMessage);
        }
        UserInfor.UserCode = username;
        
        
    }
}
