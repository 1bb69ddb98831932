/*
 * Drives the network client through loopback sockets. Each test that needs a server listens on
 * port 1234, opens the Login scene so the client connects, and acts as the server: it reads the
 * packets the client sends and answers with packets built by AddProtocol. Typing and clicks go
 * through host commands. Results are read from the printed log or the scene, with Until running
 * frames while the client's socket thread catches up.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The network client against a listener on the port that ClientConn names.
/// </summary>
public class ClientTests : GameTest
{
    static Socket Connect()
    {
        // The listener must be started before Open, because the client makes its connection
        // attempt while the scene opens and would otherwise log a connection failure.
        var server = new TcpListener(IPAddress.Loopback, 1234);
        server.Start();
        Open("Login");
        // AcceptSocket blocks until the client connects. The listener is then stopped, but that
        // one accepted connection stays open.
        var client = server.AcceptSocket();
        server.Stop();
        // A five second timeout makes a missing packet fail the test instead of hanging it.
        client.ReceiveTimeout = 5000;
        return client;
    }

    static byte[] Receive(Socket client)
    {
        var buffer = new byte[1024];
        // The range trims the buffer to the count that Receive reports, so the result holds
        // whatever one read got, up to 1024 bytes.
        return buffer[..client.Receive(buffer)];
    }

    byte[] Submit(Socket client, string button, string password)
    {
        // The Code and PassWord fields are filled before the click, so the packet carries the code
        // "ann" and the given password.
        host.Do("type Code ann");
        host.Do("type PassWord " + password);
        host.Do("click " + button);
        return Receive(client);
    }

    /// <summary>
    /// Finding the object named player2 is taken as the sign that the level scene has loaded.
    /// </summary>
    static bool InLevel() => GameObject.Find("player2") != null;

    [Fact]
    public void Connect_failure_is_logged_without_a_server()
    {
        // No listener runs here, so the connect attempt fails and the client prints its failure
        // message.
        Open("Login");
        Assert.Contains("服务器连接失败", Printed);
    }

    [Fact]
    public void Connects_and_sends_raw_text()
    {
        var client = Connect();
        // The expected bytes are exactly "hello" in UTF-8, so SendServerMessage adds no protocol
        // header.
        GameObject.FindGameObjectWithTag("ClientConn").GetComponent<ClientConn>().SendServerMessage("hello");
        Assert.Equal("hello", Encoding.UTF8.GetString(Receive(client)));
    }

    [Fact]
    public void Login_answer_1_loads_the_level_and_0_stays()
    {
        var client = Connect();
        // Login is command 1 with the code and password as fields, and an answer body of "0"
        // prints a login error.
        Assert.Equal(AddProtocol.IncodeCommand(1, "ann", "pw"), Submit(client, "BtnLogin", "pw"));
        client.Send(AddProtocol.IncodeCommand(1, "0"));
        Until(() => Printed.Contains("登录错误"));
        // The extra frame lets any scene load the answer requested take place before the test
        // checks that none did.
        Engine.Frame();
        Assert.False(InLevel());

        // A retry without editing the fields sends them again.
        host.Do("click BtnLogin");
        Assert.Equal(AddProtocol.IncodeCommand(1, "ann", "pw"), Receive(client));
        // The entered code has also been stored in UserInfor.UserCode.
        Assert.Equal("ann", UserInfor.UserCode);
        client.Send(AddProtocol.IncodeCommand(1, "1"));
        Until(InLevel);
        // The connection object survives the scene load, so the same socket stays in use in the
        // level.
        Assert.NotNull(GameObject.FindGameObjectWithTag("ClientConn"));
    }

    [Fact]
    public void Register_answer_0_is_an_error_and_1_loads_the_level()
    {
        var client = Connect();
        // Registration is command 2 with the same two fields.
        Assert.Equal(AddProtocol.IncodeCommand(2, "ann", "pw"), Submit(client, "BtnRegister", "pw"));
        client.Send(AddProtocol.IncodeCommand(2, "0"));
        Until(() => Printed.Contains("注册错误"));
        Assert.False(InLevel());

        // The packet sent by this retry is not read back; only the level load after answer 1 is
        // checked.
        Submit(client, "BtnRegister", "pw");
        client.Send(AddProtocol.IncodeCommand(2, "1"));
        Until(InLevel);
    }

    [Fact]
    public void Chat_private_chat_and_friends_show_in_the_level()
    {
        var client = Connect();
        Submit(client, "BtnLogin", "pw");
        client.Send(AddProtocol.IncodeCommand(1, "1"));
        Until(InLevel);
        var chat = GameObject.Find("ChatText").GetComponent<Text>();
        var friends = GameObject.Find("FriendText").GetComponent<Text>();

        // Command 3 carries a public chat line, and command 4 carries a sender and text split at
        // &, shown as "sender: text". Command 5 carries friend names, each ended by &, shown one
        // per line, so "ann&bob&" becomes "ann\nbob\n".
        client.Send(AddProtocol.IncodeCommand(3, "hello all"));
        // ChatText starts as null, so any text at all means the first packet was handled.
        Until(() => chat.text != null);
        client.Send(AddProtocol.IncodeCommand(4, "bob&hi"));
        Until(() => chat.text.Contains("bob"));
        client.Send(AddProtocol.IncodeCommand(5, "ann&bob&"));
        Until(() => friends.text != null);

        Assert.Equal("hello all\nbob: hi\n", chat.text);
        Assert.Equal("ann\nbob\n", friends.text);

        // When the server closes the connection, the client closes its socket too.
        client.Close();
        var conn = GameObject.FindGameObjectWithTag("ClientConn").GetComponent<ClientConn>();
        // A send made just after the peer closes can still succeed, so the loop keeps sending each
        // frame until the failure message appears.
        Until(() => { conn.SendServerMessage("x"); return Printed.Contains("发送失败"); });
    }

    [Fact]
    public void Controler_switches_the_chat_panels_on_a_real_change()
    {
        Open("MainScene");
        var window = GameObject.Find("ChatWindow").transform;
        // An index into this array equals the Controler value that shows that panel.
        string[] panels = { "TipSlectFriendText", "SythesizeShowScrollView", "FriendShowScrollView", "TeamShowScrollView" };
        // The send panel is hidden first so the test can show that switching panels turns it back
        // on.
        window.Find("SendButtonPanel").gameObject.SetActive(false);
        foreach (int value in new[] { 2, 3, 0, 1 })
        {
            ShowMessagePanelControl.Controler = value;
            Engine.Frame();
            // After each change exactly one of the four panels is active: the one Controler names.
            Assert.Equal(new[] { panels[value] }, panels.Where(p => window.Find(p).gameObject.activeSelf));
        }
        Assert.True(window.Find("SendButtonPanel").gameObject.activeSelf);

        // Setting Controler to its current value 1, and then to 7, which names no panel, must both
        // leave this manually shown panel alone.
        window.Find("TeamShowScrollView").gameObject.SetActive(true);
        ShowMessagePanelControl.Controler = 1;
        Engine.Frame();
        ShowMessagePanelControl.Controler = 7;
        Engine.Frame();
        Assert.True(window.Find("TeamShowScrollView").gameObject.activeSelf);

        // Opened again, the window starts at panel 1, so choosing panel 2 switches to it.
        ShowMessagePanelControl.Controler = 2;
        Engine.Frame();
        Open("MainScene");
        window = GameObject.Find("ChatWindow").transform;
        // Controler already held 2 before the reopen, so only the reset of the remembered panel
        // makes this second 2 count as a change.
        ShowMessagePanelControl.Controler = 2;
        Engine.Frame();
        Assert.True(window.Find("FriendShowScrollView").gameObject.activeSelf);
    }

    [Fact]
    public void InputText_keeps_the_last_edit_and_ignores_an_empty_one()
    {
        Open("Login");
        var code = GameObject.FindGameObjectWithTag("Code");
        host.Do("type Code ann");
        // Typing with no text ends an empty edit, which InputText ignores.
        host.Do("type Code");
        Assert.Equal("ann", code.GetComponent<InputText>().Text());
        // Reading twice gives the same value, so Text does not clear what it returns.
        Assert.Equal("ann", code.GetComponent<InputText>().Text());

        host.Do("type Code bob");
        // SetInputFiledNull clears the field's shown text even right after a fresh edit.
        code.GetComponent<InputText>().SetInputFiledNull();
        Assert.Equal("", code.GetComponent<InputField>().text);
    }

    /// <summary>
    /// These subclasses only record what the click bases pass to OnClick.
    /// </summary>
    class ClickedButton : IsClickButton
    {
        public bool clicked;
        protected override void OnClick() => clicked = true;
    }

    class ClickedToggle : IsClickToggle
    {
        public bool? value;
        protected override void OnClick(bool value) => this.value = value;
    }

    [Fact]
    public void Click_bases_hand_clicks_and_toggles_to_OnClick()
    {
        Engine.Clear();
        var controls = new GameObject("controls");
        controls.AddComponent<Button>();
        controls.AddComponent<Toggle>();
        var button = controls.AddComponent<ClickedButton>();
        var toggle = controls.AddComponent<ClickedToggle>();
        // One frame runs before the events fire, which gives the click bases a chance to hook up
        // to the Button and Toggle on the same object.
        Engine.Frame();

        controls.GetComponent<Button>().onClick.Invoke();
        // isOn starts false, so setting it to true is a change and fires onValueChanged with true.
        controls.GetComponent<Toggle>().isOn = true;
        Assert.True(button.clicked);
        Assert.True(toggle.value);
    }
}
