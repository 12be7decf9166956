using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs straight at the player and explodes on contact. Needs the "Player", "totalKills" and
/// "MainCamera" tags, plus a CameraShake on the camera.
/// </summary>
public class runningEnemy : MonoBehaviour
{

    public GameObject[] pickups; //pickups that the enemy may drop when killed
    public float speed; //movement speed of enemy
    private GameObject player;
    private bool dead;
    public  int health=1; //single bullet is enough to kill enemy 
    public GameObject bloodParticleSystem;
    private Text totalKills;
    private Animator anim;

    public GameObject blast;
    private CameraShake cameraShake;
    private SFXaudioManager sFXaudioManager;//to play blast sound

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        totalKills = GameObject.FindGameObjectWithTag("totalKills").GetComponent<Text>();
        cameraShake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>();
        anim = GetComponent<Animator>();

        sFXaudioManager = GameObject.Find("SFX").GetComponent<SFXaudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!dead)
        {
            //enemy always points towards player
            Vector2 direction = new Vector2(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y);
            transform.up=direction;
            //enemy is slowly moved towards player
            transform.position = Vector2.MoveTowards(transform.position,player.transform.position,speed*Time.deltaTime);
        }
    

    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Exploding into the player also counts as a kill, but it drops no pickup.
        if (col.gameObject.CompareTag("Player"))//if the enemy touches the player, it explodes
        {
            int kills =  System.Convert.ToInt32(totalKills.text);
            totalKills.text = (kills + 1).ToString();
            // Destroy takes effect at the end of the frame, so the calls below still run and use
            // this transform for the blast position.
            Destroy(gameObject);
            sFXaudioManager.Play("Explosion");//blast sound
            cameraShake.camShakeBlast();
            Instantiate(blast,transform.position,transform.rotation);
        }
    }

    private void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.CompareTag("bullet"))
        {
            health --;//bullet collision decreases health by one
            if (health <= 0)
            {
                int kills =  System.Convert.ToInt32(totalKills.text);
                totalKills.text = (kills + 1).ToString();
                // Disabling the collider stops both later bullet hits and the contact explosion,
                // so a dead enemy cannot blow up.
                GetComponent<BoxCollider2D>().enabled=false;
                anim.SetTrigger("Dead");//performs dead animation
                Invoke("SelfDestroyAfterSeconds",1f);
                // Stops chasing while the death animation plays.
                dead=true; 
                GenerateRandomPickups();//enemy drops a pickup with a probability
            }
            else
            {
                //if enemy is not dead, blood is shown upon hit
                Instantiate(bloodParticleSystem,transform.position,transform.rotation);   
            }
        }    
    }
     void GenerateRandomPickups()
    {
        // Rolls of 2, 4, 6 or 8 out of 0 to 9 give a 40% drop chance. pickups needs at least four
        // entries.
        int randomPickupNumber = Random.Range(0,10);//probability of 40% to get a pickup
        if (randomPickupNumber==2)
        {
            Instantiate(pickups[0],transform.position,transform.rotation);
        }
        else if (randomPickupNumber==4)
        {
            Instantiate(pickups[1],transform.position,transform.rotation);
        }
        else if(randomPickupNumber==6)
        {
            Instantiate(pickups[2],transform.position,transform.rotation);
        }
        else if (randomPickupNumber==8)
        {
            Instantiate(pickups[3],transform.position,transform.rotation);
        }

    }

    void SelfDestroyAfterSeconds()
    {
        Destroy(gameObject);
    }

     

}
