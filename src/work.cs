using UnityEngine;

/// <summary>
/// Sends its bullet out from its own position.
/// </summary>
public class work : MonoBehaviour
{
    public GameObject bullet;

    public void fire()
    {
        Instantiate(bullet, transform.position, transform.rotation);
    }
}
