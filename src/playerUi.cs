/*
 * On-screen control button whose left, right, jump and devour flags pick its role. Pointer down
 * starts a move or jumps, and pointer up stops the move and clears Playermove's js. FixedUpdate
 * moves the player at MoveSpeed while Playermove is not dead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class playerUi :MonoBehaviour ,IPointerDownHandler, IPointerUpHandler,IPointerClickHandler
{
    public GameObject  player;
    public Rigidbody2D pl;
    public bool isDown;
    public bool isright;
    public bool jumpmove;
    public bool isdevour;
    public float MoveSpeed ;
    public float JumpSpeed;
    public bool left = false;
    public bool right = false;
    public bool jump = false;
    public bool devour = false;
    
    /// <summary>
    /// If several buttons carry this component, it refers to whichever Awake ran last.
    /// </summary>
    public static playerUi instance;
    void Awake()
    {
       
        instance = this;
    }
    private void Start()
    {

        MoveSpeed = 6f;
        jumpmove = true;
        // Jumping goes through Playermove.Jump, which uses Playermove's own JumpSpeed.
        JumpSpeed = 600f;

    }


    void FixedUpdate()
    {
        if (Playermove.instance.isdead == false)
        {

            if (isDown == true)
            {
                Playermove.instance.anmove.SetBool("move2", true);
                player.transform.Translate(Vector2.left * MoveSpeed * Time.deltaTime);
            }

            if (isright == true)
            {
                Playermove.instance.anmove.SetBool("move", true);
                player.transform.Translate(Vector2.right * MoveSpeed * Time.deltaTime);
            }
        }

    }
    

    public void OnPointerClick(PointerEventData eventData)
    {
        if (left)
        {
            isDown = false;

        }
        if (right)
        {
            isright = false;
        }
        if (devour)
        {
            // One click does whichever action applies. With nothing held, Evour sets phastart
            // false, so Spit returns at once. With state 1, Evour does nothing and Spit runs.
            phagocytosis.instance.Evour(phagocytosis.instance.hit, phagocytosis.instance.hit2);          
            phagocytosis.instance.Spit();


        }


    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (left)
        {

            isDown = true;
        }

        if (right)
        {
            isright = true;
        }
        if (jump && Playermove.instance.isdead == false && Playermove.instance.js == true)
        {
            Playermove.instance.Jump();
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (left)
        {

            isDown = false;
            Playermove.instance.anmove.SetBool("move2", false);
        }

        if (right)
        {

            Playermove.instance.anmove.SetBool("move", false);
            isright = false;
        }
        if (jump)
        {
            // Releasing the jump button clears grounding until the next OnCollisionStay2D sets it
            // again.
            Playermove.instance.js = false;
        }

    }
}
