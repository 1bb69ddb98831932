/*
 * Parses a typed line into a verb, a target and a third word, then drives the scene by invoking UI
 * callbacks, setting keys and sending collision or trigger messages to the Player-tagged object.
 * Time advances only through the frame callback, which Program passes as one engine frame plus a
 * 20 ms sleep. Commands that hold something down run their frames between press and release, then
 * one more so the release is seen. After each command the player's state is printed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns a typed command into engine events and runs the frames that it takes (see README).
/// </summary>
public class Host
{
    readonly Action frame;

    public Host(Action frame)
    {
        this.frame = frame;
    }

    public void Do(string line)
    {
        // At most three parts, so in "type Code my name" the whole text after the tag stays in
        // words[2].
        string[] words = line.Split(' ', 3);
        string target = words.Length > 1 ? words[1] : "";
        // The third word as a count, else 1: "key Space 10" holds Space for 10 frames, and "key A"
        // for 1.
        int frames = words.Length > 2 && int.TryParse(words[2], out int n) ? n : 1;
        var player = GameObject.FindGameObjectWithTag("Player");
        try
        {
            switch (words[0])
            {
                case "type":
                    var field = GameObject.FindGameObjectWithTag(target).GetComponent<InputField>();
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "click":
                    GameObject.FindGameObjectWithTag(target).GetComponent<Button>().onClick.Invoke();
                    break;
                case "key":
                    var key = Enum.Parse<KeyCode>(target);
                    // Input.SetKey marks the key as just pressed until the next frame ends; after
                    // the release, one more frame lets scripts see GetKeyUp.
                    Input.SetKey(key, true);
                    Run(frames);
                    Input.SetKey(key, false);
                    frame();
                    break;
                case "press":
                    var button = GameObject.Find(target);
                    var data = new PointerEventData();
                    button.GetComponent<IPointerDownHandler>().OnPointerDown(data);
                    Run(frames);
                    button.GetComponent<IPointerUpHandler>().OnPointerUp(data);
                    button.GetComponent<IPointerClickHandler>().OnPointerClick(data);
                    frame();
                    break;
                case "touch":
                    var other = new Collision2D(GameObject.FindGameObjectWithTag(target));
                    player.SendMessage("OnCollisionEnter2D", other);
                    frame();
                    player.SendMessage("OnCollisionExit2D", other);
                    break;
                case "enter":
                case "exit":
                    var trigger = GameObject.FindGameObjectWithTag(target).GetComponent<Collider2D>();
                    player.SendMessage(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", trigger);
                    // exit sends only the exit message; enter also runs a frame and then one stay
                    // message.
                    if (words[0] == "exit")
                        break;
                    frame();
                    player.SendMessage("OnTriggerStay2D", trigger);
                    break;
                case "wait":
                    // Seconds become frames at the fixed step: "wait 1" with deltaTime 0.02 gives
                    // 50 frames.
                    Run((int)Math.Round(float.Parse(target) / Time.deltaTime));
                    break;
                default:
                    Console.WriteLine("commands: type, click, key, press, touch, enter, exit, wait");
                    break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is FormatException || e is ArgumentException)
        {
            // Covers a tag or name that finds nothing, a key name that KeyCode lacks, and a count
            // that doesn't parse.
            Console.WriteLine("no such object, key or number: " + line);
        }
        // Looked up again because a frame run by the command may have loaded another scene; the
        // login scene has no player, so nothing is printed there.
        player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
            Console.WriteLine($"player {player.transform.position} velocity {player.GetComponent<Rigidbody2D>().velocity} map {GameObject.FindGameObjectWithTag("Finish").transform.localEulerAngles.z:F0}");
    }

    void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            frame();
    }
}
