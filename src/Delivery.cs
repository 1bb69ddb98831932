using UnityEngine;

/// <summary>
/// On a hint trigger, gb is the sign that Playermove shows and hides. On a del trigger, po is the
/// place the player is put.
/// </summary>
public class Delivery : MonoBehaviour
{
    public GameObject gb;
    public Transform po;
}
