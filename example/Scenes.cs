/*
 * Creates a scene's objects directly in code: "MainScene" gives the level and any other name gives
 * the login scene. Make places each object on y = 0 with a tag, an x position and an optional
 * parent. The level then wires the player's components, the floor that holds the player up, a row
 * of tagged colliders, the touch buttons and the chat window. Program registers Build as
 * Engine.SceneBuilder, so a scene load during a frame rebuilds through here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes in code, as Unity would load them: the login scene and MainScene, the
/// level.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // Only the exact string "MainScene" selects the level; "Login", a misspelt name or
        // anything else builds the login scene.
        if (scene == "MainScene")
            Level();
        else
            Login();
    }

    /// <summary>
    /// The GameObject constructor registers the object with the engine, so the object is live as
    /// soon as it is made.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0, Transform parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, 0);
        if (parent != null) made.transform.SetParent(parent);
        return made;
    }

    static void Login()
    {
        // Tags match the names, so Host finds these objects with "type Code …", "type PassWord …"
        // and "click BtnLogin".
        Make("ClientConn", "ClientConn").AddComponent<ClientConn>();
        foreach (var tag in new[] { "Code", "PassWord" })
        {
            var field = Make(tag, tag);
            field.AddComponent<InputField>();
            field.AddComponent<InputText>();
        }
        foreach (var tag in new[] { "BtnLogin", "BtnRegister" })
        {
            var button = Make(tag, tag);
            button.AddComponent<Button>();
            button.AddComponent<Btn_LoginAndRegister>();
        }
    }

    static void Level()
    {
        var map = Make("map", "Finish");
        // The template that work.fire copies. It has no Collider2D, so Physics2D.Raycast never
        // hits it.
        var bullet = Make("bullet", "Untagged", -100);
        var player = Make("player2", "Player");
        // AddComponent runs Awake at once, so these components already exist when Playermove's
        // Awake runs.
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteRenderer>();
        // bodyType defaults to Dynamic, the enum's first value, so each frame's physics step pulls
        // the body down and Floor puts it back.
        var body = player.AddComponent<Rigidbody2D>();
        var move = player.AddComponent<Playermove>();
        move.map = map.transform;
        move.num = 1;
        move.Audwa = new AudioClip { name = "walk" };
        move.Audjump = new AudioClip { name = "jump" };
        move.die = new AudioClip { name = "die" };
        var swallow = player.AddComponent<phagocytosis>();
        swallow.pos = player.transform;
        swallow.bullet_c = bullet;
        Make("floor").AddComponent<Floor>().body = body;

        // The things the player meets, each a Collider2D along the floor, out of the rays' reach.
        string[] tags = { "end", "rebirds", "hint", "del", "work", "rot", "rerot", "leftro", "releft", "spring", "canna", "ne", "monster", "spines" };
        // The colliders are 3 units apart from x = 10: "end" at 10, "rebirds" at 13, and so on up
        // to "spines" at 49.
        for (int i = 0; i < tags.Length; i++)
            Make(tags[i], tags[i], 10 + 3 * i).AddComponent<Collider2D>();
        foreach (var tag in new[] { "end", "rebirds" })
            GameObject.FindGameObjectWithTag(tag).AddComponent<Animator>();
        var sign = Make("sign");
        sign.AddComponent<SpriteRenderer>().enabled = false;
        GameObject.FindGameObjectWithTag("hint").AddComponent<Delivery>().gb = sign;
        GameObject.FindGameObjectWithTag("del").AddComponent<Delivery>().po = Make("place", "Untagged", 60).transform;
        var work = GameObject.FindGameObjectWithTag("work");
        work.AddComponent<work>().bullet = bullet;
        work.AddComponent<conch>();
        foreach (var tag in new[] { "rot", "rerot", "leftro", "releft" })
            GameObject.FindGameObjectWithTag(tag).AddComponent<rotate>().audrotate = new AudioClip { name = "rotate" };
        GameObject.FindGameObjectWithTag("spring").transform.localScale = new Vector3(0.29f, 0.2f, 0.5f);
        // Both objects share one tag, and FindGameObjectWithTag("sounds") returns the first one
        // made, at x = 0.5.
        Make("sounds", "sounds", 0.5f).AddComponent<Collider2D>();
        Make("sounds", "sounds", -2.4f).AddComponent<Collider2D>();

        // Host's "press" finds these by name through GameObject.Find; each button sets exactly one
        // of the four flags.
        foreach (var name in new[] { "Left", "Right", "Jump", "Devour" })
        {
            var button = Make(name).AddComponent<playerUi>();
            button.player = player;
            button.left = name == "Left";
            button.right = name == "Right";
            button.jump = name == "Jump";
            button.devour = name == "Devour";
        }
        var panel = Make("LevelCompletePanel");
        // An inactive object is left out of Engine.Live, so it gets no frames and no Find result
        // until displaycheckui switches it on.
        panel.SetActive(false);
        Make("LevelUI").AddComponent<uiui>().checkui = panel;

        var chat = Make("ChatWindow").transform;
        foreach (var name in new[] { "SythesizeShowScrollView", "FriendShowScrollView", "TeamShowScrollView", "SendButtonPanel", "TipSlectFriendText" })
            Make(name, "Untagged", 0, chat);
        // Transform.Find searches only direct children, so ChatText is placed under the scroll
        // view that was made a child of ChatWindow above.
        var chatText = Make("ChatText", "Untagged", 0, chat.Find("SythesizeShowScrollView"));
        chatText.AddComponent<Text>();
        chatText.AddComponent<ShowOnText>();
        chatText.AddComponent<ReceiveMessage>();
        var friendText = Make("FriendText", "Untagged", 0, chat.Find("FriendShowScrollView"));
        friendText.AddComponent<Text>();
        friendText.AddComponent<LoadFriend>();
        chat.gameObject.AddComponent<ShowMessagePanelControl>();
    }
}

/// <summary>
/// The floor at y = 0: a Dynamic body that falls below it is put back on it, stopped, and touches
/// it.
/// </summary>
public class Floor : MonoBehaviour
{
    public Rigidbody2D body;

    /// <summary>
    /// The physics step runs before Update in a frame. A resting body falls to about y = -0.004
    /// (velocity -9.81 × 0.02 = -0.196, times 0.02), and this Update puts it back on the floor.
    /// </summary>
    void Update()
    {
        // Rising bodies pass through, so a jump started below y = 0 isn't cancelled.
        if (body.bodyType != RigidbodyType2D.Dynamic || body.transform.position.y > 0 || body.velocity.y > 0)
            return;
        body.transform.position = new Vector3(body.transform.position.x, 0);
        body.velocity = Vector2.zero;
        // The body's object receives a stay contact every frame it rests here.
        body.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(gameObject));
    }
}
