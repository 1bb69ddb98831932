/*
 * Swallow-and-spit ability. Update casts two 0.7-unit rays, one rightward from pos and one
 * leftward from 2 units left of it. On F it calls Evour when nothing is held or Spit when
 * something is. Evour plays the devour animation and, after 0.32 s, destroys a "sounds" object on
 * the ray for the facing side and sets state to 1. Spit plays the spit animation and, after 0.5 s,
 * spawns bullet_c and sets state back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class phagocytosis : MonoBehaviour {
    public bool phastart;
    public Transform pos;
    public GameObject player;
    private float now;
    /// <summary>
    /// 0 means nothing is held; 1 means a "sounds" object was swallowed.
    /// </summary>
    public float state;
    public GameObject bullet_c;
    public static phagocytosis instance;
    public RaycastHit2D hit;
    public RaycastHit2D hit2;
    public void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        player = GameObject.Find("player2");
        phastart = true;
        state = 0;
    }

    // Update is called once per frame
    void Update () {
        // Cooldown after Evour: if it is called at time 10, now becomes 11 and phastart returns
        // once Time.time passes 11.
        if (Time.time > now)
        {
            phastart = true;
                   
         }
              
        hit = Physics2D.Raycast(pos.position, Vector2.right, 0.7f);
        hit2 = Physics2D.Raycast(new Vector2(pos.position.x-2, pos.position.y), Vector2.left, 0.7f);
               

        if (Input.GetKeyDown(KeyCode.F) && phastart == true && state==0)
        {
            Evour(hit, hit2);           
            
        }
        else if(Input.GetKeyDown(KeyCode.F) && phastart == true && state!= 0)
        {
            Spit();
        }
    }
    public void isleft()
    {
        player.GetComponent<SpriteRenderer>().flipX =false ;
    }
    IEnumerator Sta(float stat)
    {
        yield return new WaitForSeconds(0.5f);
        // Several Spit calls within 0.5 s each start Sta, but only the first still finds state 1,
        // so one bullet is spawned.
        if (state == 1)
        {
            if (Playermove.instance.isleft == true )
            {
                state = 0;
                // When facing left, the bullet appears 2 units left and is turned 180 degrees
                // about z (a unit quaternion).
                Instantiate(bullet_c, new Vector3(this.gameObject.transform.position.x-2, this.gameObject.transform.position.y), new Quaternion(0f, 0f, 1, 0));

            }
            else
            {
                state = 0;
                Instantiate(bullet_c, this.gameObject.transform.position, Quaternion.identity);
            }
            
               
        }
    }
    /// <summary>
    /// Spawns at once with this object's rotation, without the spit animation or the facing check.
    /// </summary>
    public void State()
    {
         
         if ( state==1)
         {
             state = 0;
             Instantiate(bullet_c, this.gameObject.transform.position, this.gameObject.transform.rotation);
         }
    }
    IEnumerator Devour(RaycastHit2D hit)
    {
        yield return new WaitForSeconds(0.32f);
        // The hit is the one from when F was pressed. A RaycastHit2D converts to true only when it
        // hit a collider.
        if (hit == true && hit.collider.tag == "sounds")
        {
            state = 1;
            Destroy(hit.collider.gameObject);
        }


    }

    public void Evour(RaycastHit2D hit, RaycastHit2D hit2)
    {
        if (phastart == true && state == 0)
        {
            if (Playermove.instance.isleft == false)
            {
                Playermove.instance.anmove.SetTrigger("devour");
                StartCoroutine(Devour(hit));
            }
            else
            {
                Playermove.instance.anmove.SetTrigger("devour2");
                StartCoroutine(Devour(hit2));
            }
            
               
            phastart = false;
            // Spit sets no cooldown, so only swallowing waits a second.
            now = Time.time + 1;
        }
    }

    public void Spit()
    {
        if (phastart == true && state != 0)
        {
            if (Playermove.instance.isleft==false)
            {
                Playermove.instance.anmove.SetTrigger("spit");
            }
              else
            {
                Playermove.instance.anmove.SetTrigger("spit2");
            }
            StartCoroutine(Sta(state));
            
                
        }

    }
}
