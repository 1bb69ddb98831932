/*
 * Drives the 2D player. Each physics step handles keyboard movement and the fall animation;
 * jumping happens when grounded. Trigger and collision tags set off checkpoints, hazards, springs
 * and rotation objects. Hazards call rebirth, which freezes the body and starts dead(); after 1.1
 * s, dead() restores position, map transform and speeds. The static instance lets phagocytosis and
 * playerUi read isleft, isdead, js and the animator, and call Jump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Playermove : MonoBehaviour
{
    
   
    /// <summary>
    /// Alternates rotation objects: "rot" and "leftro" act only while it is true and clear it,
    /// while "rerot" and "releft" act only while it is false and set it. dead() resets it to true.
    /// </summary>
    public bool start=true;
    /// <summary>
    /// MoveSpeed is units a second for Translate. Jump passes JumpSpeed straight to AddForce.
    /// </summary>
    public float JumpSpeed = 750;
    public float MoveSpeed = 6;
    public Transform map;
    public AudioSource  AudWalk;
    public AudioClip  Audwa;
    public AudioClip Audjump;
    public AudioClip die;
    public Animator anmove;
    public CapsuleCollider2D pha; 
    public Rigidbody2D rig;
    public bool spstart;
    public bool isleft;
    public bool isdead;
    /// <summary>
    /// Grounded flag for jumping. It is set on any collision contact and cleared by Jump, springs,
    /// "canna" and the release of the touch jump button.
    /// </summary>
    public bool js = false;
    /// <summary>
    /// Respawn position: the start position, replaced at each "rebirds" checkpoint.
    /// </summary>
    public Vector2 save;
    public int num;
    /// <summary>
    /// Map rotation and position are taken from the "Finish" object at a checkpoint and restored on
    /// respawn. Before any checkpoint they are identity and (0,0).
    /// </summary>
    private Quaternion mapsave;
    private Vector2 mapp;
    public static Playermove instance;
    // Use this for initialization
    void Start()
    {
        AudWalk = GetComponent<AudioSource>();
       
        pha = transform.GetComponentInChildren<CapsuleCollider2D>();
        anmove = this.gameObject.GetComponent<Animator>();
        Time.timeScale = 1f;
        this.transform.localEulerAngles = new Vector3(0f, 0, 0); 
        save =this.gameObject.transform.position;
        rig = GetComponent<Rigidbody2D>();
        mapsave = Quaternion.Euler(0, 0, 0);
    }

    void FixedUpdate()
    {
        // Volume is reread from PlayerPrefs every physics step, defaulting to 1.
        AudWalk.volume = PlayerPrefs.GetFloat("audcilp", 1f);
        // Translate works in local axes. Holding A and D together moves left and then right by the
        // same amount, so the player stays put.
        if (Input.GetKey(KeyCode.A))
        {
            isleft = true ;
            anmove.SetBool("move2",true);
            this.gameObject.transform.Translate(Vector2.left * MoveSpeed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.D))
        {

            isleft = false;
            anmove.SetBool("move", true);
            this.gameObject.transform.Translate(Vector2.right* MoveSpeed * Time.deltaTime);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            anmove.SetBool("move", false);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            anmove.SetBool("move2", false);
        }
        rig = GetComponent<Rigidbody2D>();
        // Any downward velocity plays the fall animation; zero or upward velocity clears it.
        if (rig.velocity.y < 0)
        {
            anmove.SetBool("drop", true);

        }
        else if (rig.velocity.y >= 0)
        {
            anmove.SetBool("drop", false); 
        }


    }
	void Update () {
        // GetKeyDown is read every frame, here and not in FixedUpdate. js is set while the player
        // touches the ground (OnCollisionStay2D).
        if ( !isdead && Input.GetKeyDown(KeyCode.Space) && js==true )
        {
            Jump();
        }

       
	}
   
    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag =="end")
        {
            // "checknum" only grows: stored 2 with num 3 saves 3, while stored 5 keeps 5.
            if (PlayerPrefs.GetInt("checknum", 0) <num)
            {
                PlayerPrefs.SetInt("checknum", num);
            }
            
            // The "end" object's own animator gets the win trigger, and Win() opens the check UI
            // one second later.
            Animator  player = collision.gameObject.GetComponent<Animator>();
            AudWalk.clip =Resources.Load<AudioClip>("music/win");
            AudWalk.Play();
            player.SetTrigger("win");
            StartCoroutine(Win());
        }
        if (collision.tag =="hint")
        {
            collision.gameObject.GetComponent<Delivery>().gb.gameObject.GetComponent<SpriteRenderer>().enabled=true;
        }

        if (collision.tag == "ne")
        {
            rebirth();
        }
        if (collision.tag == "rebirds")
        {
            // Stores the checkpoint, then disables its collider so it triggers only once.
            save = collision.transform.position;
             mapp= GameObject.FindGameObjectWithTag("Finish").transform.position;
            mapsave =  GameObject.FindGameObjectWithTag("Finish").transform.rotation;
            AudWalk.clip = Resources.Load<AudioClip>("music/light");
            AudWalk.Play();
            collision.GetComponent<Animator>().SetTrigger("light");
            StartCoroutine(audrotate());
             collision.gameObject.GetComponent<Collider2D>().enabled = false;
        }
        // Hides the sprite and pushes the player up and right; OnTriggerExit2D restores full
        // opacity.
        if (collision.tag == "canna")
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0f);
            js = false;
            rig.AddForce(new Vector2(1000,1000));
        }

        if (collision.tag =="work")
        { 
            collision.gameObject.GetComponent<conch>().start = true;
        }
        if (collision.tag=="monster")
        {
            rebirth();
        }  
    }


    public void OnTriggerStay2D(Collider2D collision)
    { 
        if (collision.gameObject.tag == "del")
        {
            // While inside, the player is snapped to the Delivery target each physics step.
            this.gameObject.transform.position = collision.gameObject.GetComponent<Delivery>().po.transform.position;
     
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.tag == "canna")
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        }
        if (collision.tag == "hint")
        {
            collision.gameObject.GetComponent<Delivery>().gb.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }


    public void OnCollisionEnter2D(Collision2D co)
    {
        if (co.gameObject.tag == "monster")
        {
            rebirth();
        }
        if (co.gameObject.tag == "spines")
        {
            rebirth();
        }
        if (co.gameObject.tag == "rot" && start == true)
        {
            // Movement stops here; in this class only dead() sets MoveSpeed back to 6.
            MoveSpeed = 0;
            AudWalk.clip = co.gameObject.GetComponent<rotate>().audrotate;
            AudWalk.Play();
            co.gameObject.GetComponent<rotate>().Ro();
            StartCoroutine(audrotate());
            start = false;
        }

        if (co.gameObject.tag == "rerot" && start == false)
        {
            AudWalk.Play();
            AudWalk.clip = co.gameObject.GetComponent<rotate>().audrotate;
            AudWalk.Play();
            MoveSpeed = 0;           
            co.gameObject.GetComponent<rotate>().ReRo();
            StartCoroutine(audrotate());
            start = true;
        }
        if (co.gameObject.tag == "leftro" && start == true)
        {
            MoveSpeed = 0;
            AudWalk.clip  = co.gameObject.GetComponent<rotate>().audrotate;
            AudWalk.Play();
            co.gameObject.GetComponent<rotate>().leRo();
            StartCoroutine(audrotate());
            start = false;
        }
        if (co.gameObject.tag == "releft" && start == false)
        {
            MoveSpeed = 0;
            AudWalk.clip  = co.gameObject.GetComponent<rotate>().audrotate;
            AudWalk.Play();
            co.gameObject.GetComponent<rotate>().releft();
            StartCoroutine(audrotate());
            start = true;
        }
        if (co.gameObject.tag == "spring")
        {
            // Launches along the spring's up axis and squashes it; spr() resizes it after 0.2 s.
            rig.AddForce(co.transform.up * 1300);
            js = false;
            co.gameObject.transform.localScale=new Vector3(0.3f,0.3f,0.5f);
            StartCoroutine(spr(co));
        }
        if (co.gameObject.tag == "work")
        {
            co.gameObject.GetComponent<conch>() .start = true;          
        }

    }
    public void OnCollisionStay2D(Collision2D co)
    {
        // Any contact, whatever its tag, counts as ground, so touching a wall also allows a jump.
        js = true;
    }

    public void OnCollisionExit2D(Collision2D co)
    {
        // Only leaving a spring clears js; leaving other objects keeps it.
        if (co.gameObject.tag == "spring")
        {
            js = false;
        }
    }
    void Awake()
    {
        // 在Awake方法中，设置每秒帧率为60
        Application.targetFrameRate = 60;
        // Set in Awake so other scripts can use it from their Start.
        instance = this;
    }
    /// <summary>
    /// Clears js so the next jump waits for another contact. It adds an upward force of JumpSpeed,
    /// which is 0 while dead, and swaps back to the walk clip after 0.7 s.
    /// </summary>
    public void Jump()
    {
        anmove.SetBool("down", false);
        anmove.SetTrigger("js");
        js = false;
        AudWalk.clip = Audjump;
        rig.AddForce(new Vector2(0, JumpSpeed));
        AudWalk.Play();
        StartCoroutine(audrotate());
    }
    /// <summary>
    /// Kinematic stops physics from moving the body. Zero speeds plus isdead block movement and
    /// jumping until dead() runs 1.1 s later.
    /// </summary>
    void rebirth()
    {
        rotate.instance.de();
        AudWalk.clip = die;
        AudWalk.Play();
        MoveSpeed = 0;
        JumpSpeed = 0;
            isdead = true;
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            anmove.SetTrigger("die");
        StartCoroutine(dead());

    }

    IEnumerator dead()
    {
        yield return new WaitForSeconds(1.1f);
        this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        AudWalk.clip = Audwa;
        rotate.instance.st = false;
        rotate.instance.rt = false;
        // The map is put back to the last checkpoint's transform before the player is moved to
        // save.
        map.rotation = mapsave;
        map.position = mapp;
        this.gameObject.transform.position = save;
        // Restores the start values.
        MoveSpeed = 6;
        JumpSpeed = 750;
        isdead = false;
        start = true;
    }
    IEnumerator spr(Collision2D col)
    {

        yield return new WaitForSeconds(0.2f);
        if (col.transform.tag == "spring")
        {
            col.gameObject.transform.localScale = new Vector3(0.29f,0.2f , 0.5f);
        }
    }

    /// <summary>
    /// Returns the clip to the walk sound after 0.7 s. aud() plays only while that clip is set, so
    /// it stays silent while a jump or rotation sound is the clip.
    /// </summary>
    IEnumerator audrotate()
    {
        yield return new WaitForSeconds(0.7f);
        AudWalk.clip = Audwa;
    }

    IEnumerator Win()
    {
        yield return new WaitForSeconds(1f);
        uiui.instance.displaycheckui();
    }
    IEnumerator work1(Collision2D cc)
    {
        yield return new WaitForSeconds(2f);
        
    }
    /// <summary>
    /// Fires the "work" object two seconds after being started with its collision.
    /// </summary>
    IEnumerator work2(Collision2D co)
    {
        yield return new WaitForSeconds(2f);
        co.gameObject.GetComponent<work>().fire();
    }
    public void aud()
    {
        if (AudWalk.clip == Audwa)
        {
            AudWalk.Play();
        }
        
    }
} 
