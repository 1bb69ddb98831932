using UnityEngine;

/// <summary>
/// Playermove sets start when the player touches this object. The conch then fires the work on
/// the same object once.
/// </summary>
public class conch : MonoBehaviour
{
    public bool start;

    void Update()
    {
        if (start)
        {
            start = false;
            GetComponent<work>().fire();
        }
    }
}
