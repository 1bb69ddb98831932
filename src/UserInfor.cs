//用户资料
public class UserInfor
{
    private static string userCode;
    public static string _goldCoin;

    /// <summary>
    /// Set by Login_UI on every login or register click, whatever the server replies.
    /// </summary>
    public static string UserCode
    {
        get
        {
            return userCode;
        }
        set
        {
            userCode = value;
        }
    }
}
