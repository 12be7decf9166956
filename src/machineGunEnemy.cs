using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a band between stoppingDistance and retreatDistance from the player, always facing it, and
/// fires on a timer. Two tags are needed in the scene, "Player" and "totalKills"; totalKills must
/// be a Text whose value is an integer.
/// </summary>
public class machineGunEnemy : MonoBehaviour
{
    public GameObject[] pickups; //pickups that the enemy may drop when killed
    public float speed; 
    public float stopingDistance; //to stop enemy when he reaches a certain distance to player
    public float retreatDistance; //to move away enemy from player in case the enemy gets closer to him
    public float StartTimeBtwShots; //makes fire delay
    private float TimeBtwShots;   //privately keeps track of time to fire 

    public int health=2; //health of 2. Player will have to shoot the enemy twice for kill.
    public GameObject bullets;
    public Transform firePos;
    private GameObject player;
    private Animator anim;
    public GameObject fireMuzzle;
    private bool dead; //to perform dead animation
    public GameObject bloodParticleSystem;
    private Text totalKills;
    private SFXaudioManager sFXaudioManager;//sound to play when enemy fires
    public bool IsPistolSound; //to imitate both gun sounds for enemy

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        anim = gameObject.GetComponent<Animator>();
        totalKills = GameObject.FindGameObjectWithTag("totalKills").GetComponent<Text>();


        // The first shot waits a full delay instead of firing on the first frame.
        TimeBtwShots = StartTimeBtwShots;

        // Needs the "SFX" object with its manager to be in the scene.
        sFXaudioManager = GameObject.Find("SFX").GetComponent<SFXaudioManager>();
    }

    // Update is called once per frame
    void Update()
    {

        if(!dead)
        {
            //enemy always points towards player
            Vector2 direction = new Vector2(player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y);
            // The barrel faces the player, so bullets spawned at firePos rotation head toward the
            // player.
            transform.up=direction;

            //if distance is grater than stopping distance, enemy will be moved towards player position
            if ( Vector2.Distance(transform.position,player.transform.position)  >  stopingDistance ) 
            {
                // Farther than stopping distance: it closes in by at most speed times deltaTime.
                transform.position = Vector2.MoveTowards(transform.position,player.transform.position,speed*Time.deltaTime);
                anim.SetBool("stop",false);
            }

            else if(Vector2.Distance(transform.position,player.transform.position)  < stopingDistance  &&  Vector2.Distance(transform.position,player.transform.position)  >  retreatDistance  )
            {
                //enemy stops moving
                transform.position=transform.position;
                // Between retreat and stopping distance it holds still. At exactly either distance
                // none of the branches runs, and the animator keeps its last state.
                anim.SetBool("stop",true);
            }
            else if (Vector2.Distance(transform.position,player.transform.position)  <  retreatDistance )
            {
                // A negative max distance makes MoveTowards move away from the player.
                transform.position=Vector2.MoveTowards(transform.position,player.transform.position,-speed*Time.deltaTime);
                anim.SetBool("stop",false);
            }

            // The countdown is in seconds and ignores overshoot, so the actual gap is about
            // StartTimeBtwShots plus one frame.
            if(TimeBtwShots<=0)
            {
                //fires only when time between shots is 0. delay occurs due to rapid firing 
                if(IsPistolSound)
                {
                    sFXaudioManager.Play("Enemy Pistol Fire");
                }
                else
                {
                    sFXaudioManager.Play("Enemy Machine Gun Fire");
                }
                Instantiate(fireMuzzle,firePos.position,firePos.rotation);
                Instantiate(bullets,firePos.position,firePos.rotation);

                //time between shot should be restored to its original value
                TimeBtwShots = StartTimeBtwShots;
                
            }
            else
            {
                //if time between shots is greater than 0, time between shots decreases
                TimeBtwShots -=Time.deltaTime;
            }
        }

    }

    
    private void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.CompareTag("bullet"))
        {
            // Each bullet hit takes one health. With the default of 2, the second hit kills.
            health--;//if player hits enemy, health decreases by one
            if (health<=0)//if health is 0, enemy is dead
            {
                // Throws if the kill counter text is not an integer.
                int kills =  System.Convert.ToInt32(totalKills.text);
                totalKills.text = (kills + 1).ToString();

                anim.SetTrigger("Dead");//perform dead animation
                // Disabling the collider also stops further bullet hits, so the kill is only
                // counted once.
                GetComponent<BoxCollider2D>().enabled=false;//player can run over the body
                Invoke("SelfDestroyAfterSeconds",1f);
                // Stops movement and shooting during the one-second death animation before
                // removal.
                dead=true; 
                GenerateRandomPickups();//the enemy will have a pickup with a probability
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
        // Range(0,10) gives 0 to 9. Each of 2, 4, 6 and 8 drops one pickup, so 4 of 10 rolls drop
        // something. It needs at least four pickup prefabs.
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
