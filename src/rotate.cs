using UnityEngine;

/// <summary>
/// Turns the map (tagged Finish). Every rotate object hands its turn to the static instance, which
/// runs it a step each frame: st while turning to the new pose, rt while turning back. When the
/// turn is done the player may walk again.
/// </summary>
public class rotate : MonoBehaviour
{
    public AudioClip audrotate;
    public bool st;
    public bool rt;
    public static rotate instance;
    private float angle;

    void Awake()
    {
        instance = this;
    }

    public void Ro()
    {
        Turn(270, false);
    }

    public void leRo()
    {
        Turn(90, false);
    }

    public void ReRo()
    {
        Turn(0, true);
    }

    public void releft()
    {
        Turn(0, true);
    }

    /// <summary>
    /// Stops a running turn when the player dies.
    /// </summary>
    public void de()
    {
        st = false;
        rt = false;
    }

    private void Turn(float to, bool back)
    {
        instance.angle = to;
        instance.st = !back;
        instance.rt = back;
    }

    void Update()
    {
        if (!st && !rt)
        {
            return;
        }
        Transform map = GameObject.FindGameObjectWithTag("Finish").transform;
        float z = Mathf.MoveTowardsAngle(map.localEulerAngles.z, angle, 3f);
        map.localEulerAngles = new Vector3(0, 0, z);
        if (z == angle)
        {
            de();
            Playermove.instance.MoveSpeed = 6;
        }
    }
}
