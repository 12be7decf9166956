/*
 * Runs the top-down player. FixedUpdate turns the body toward the mouse and sets velocity from the
 * input axes, while Update handles firing, reloading and the low-ammo flash for the active weapon.
 * The pistol, machineGun and rifle flags choose the branch, and that branch reads index 0, 1 or 2
 * of the per-weapon arrays bullet, firePos, StartTimeBtwShots, MaxBulletsThatCanBeLoaded and
 * ReloadTime. Trigger pickups switch weapons, add ammo or restore health, and enemy contact or
 * bullets lower health through healhDecrease. Input is ignored while dead or until
 * cameraShake.gameStarted is true; at zero health the game-over menu appears and the object is
 * destroyed three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerControl : MonoBehaviour
{
    public float speed;
    private Vector2 movement;
    public GameObject fireMuzzle;

    //To be used to generate different bullets like Pistol, MC etc
    public GameObject[] bullet;
    public Transform[] firePos;

    //Firing out bullets having delay(firing rate)
    //Different bullet types can have different firing delays
    public float[] StartTimeBtwShots;
    /// <summary>
    /// One cooldown shared by every weapon: each shot sets it to the active weapon's
    /// StartTimeBtwShots entry, and it is counted down by Time.deltaTime only while it is positive.
    /// </summary>
    private float TimeBtwShots;

    //Reloading Bullets

    //stores the max limit for individual gun bullet possible array[0] is for pistol and so on
    public int[] MaxBulletsThatCanBeLoaded;

    /// <summary>
    /// Spare rounds for the current weapon only; picking up a different weapon replaces this count
    /// instead of adding to it.
    /// </summary>
    public int TotalBulletsLeftInReserve = 24;
    /// <summary>
    /// Rounds that can be fired before a reload; Start fills it to the index 0 capacity because
    /// pistol starts true.
    /// </summary>
    public int BulletsLeftInChamber;
    public float[] ReloadTime;

    //Player health icons
    public Image[] healthIcon;
    public int maxHealth = 15;
    /// <summary>
    /// Current hit points, set to maxHealth in Start; with the default of 15, each block of three
    /// points matches one of five healthIcon entries.
    /// </summary>
    private int health;

    public Text reloadFlash;
    /// <summary>
    /// Frame countdown for reloadFlashUI; the text toggles only when this reaches 0, and the
    /// counter is then reset to 4.
    /// </summary>
    private int pauseInReloadFlash = 4;

    //Current Bullets left in chamber and total bullets left in reserve
    public Text noOfBullets;

    //For Weapon Switch
    public Image pistolIcon;
    public Image machineGunIcon;
    public Image rifleIcon;
    /// <summary>
    /// Each pickup sets all three flags together so that one is true at a time; Update runs the
    /// branch of every flag that is true.
    /// </summary>
    public bool pistol = true;
    public bool machineGun;
    public bool rifle;

    //Animator component
    private Animator anim;

    //RigidBody
    private Rigidbody2D rb;

    //Player isDead 
    private bool dead;

    //Blood particle system
    public GameObject bloodParticleSystem;

    public CameraShake cameraShake;

    //SFX
    private SFXaudioManager sFXaudioManager;

    public GameObject gameOverMenu;


    private void Start()
    {
        //Getting the componets
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();



        // The pistol is the starting weapon, so the chamber starts at the index 0 capacity and
        // only the pistol icon is shown.
        BulletsLeftInChamber = MaxBulletsThatCanBeLoaded[0];

        //For Weapon Switch
        pistolIcon.gameObject.SetActive(true);
        machineGunIcon.gameObject.SetActive(false);
        rifleIcon.gameObject.SetActive(false);

        //Initially No of bullets
        noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;

        //Health etc
        health = maxHealth;

        //SFX
        sFXaudioManager = GameObject.Find("SFX").GetComponent<SFXaudioManager>();
    }

    void Update()
    {
        // No shooting or reloading while dead or before cameraShake.gameStarted becomes true.
        if (!dead && cameraShake.gameStarted)
        {
            if (pistol)
            {


                // A shot needs an expired cooldown and a non-empty chamber; holding the button
                // keeps firing at the StartTimeBtwShots[0] rate because GetMouseButton is true on
                // every held frame.
                if (TimeBtwShots <= 0 && BulletsLeftInChamber != 0)
                {

                    if (Input.GetMouseButton(0))
                    {
                        sFXaudioManager.Play("Pistol Fire");

                        cameraShake.camShakeFiring();

                        Instantiate(fireMuzzle, firePos[0].position, firePos[0].rotation);

                        Instantiate(bullet[0], firePos[0].position, firePos[0].rotation);

                        TimeBtwShots = StartTimeBtwShots[0];

                        BulletsLeftInChamber--;
                        noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;

                    }


                }
                else if (TimeBtwShots > 0)
                {
                    // The cooldown ticks only while positive, so once a shot is ready it stays at
                    // or below zero until the next shot resets it.
                    TimeBtwShots -= Time.deltaTime;

                }
                //Empty magazine SFX
                else if (BulletsLeftInChamber == 0 && Input.GetMouseButtonDown(0))
                {
                    // Reached only when the cooldown has expired and the chamber is empty;
                    // GetMouseButtonDown plays the click once per press, not on every held frame.
                    sFXaudioManager.Play("Empty Gun Fire");
                }


                //Bullets Reloading
                if (Input.GetKeyDown(KeyCode.R))
                {
                    // With an empty reserve the reload sound is skipped, but the delayed reload is
                    // still scheduled and plays the empty sound instead.
                    if (TotalBulletsLeftInReserve != 0)
                    {
                        sFXaudioManager.Play("Pistol Reload");
                    }

                    // Invoke finds the method by its string name after ReloadTime[0] seconds, so
                    // the string must match the method name exactly.
                    Invoke("BulletReloadingMethodForPISTOL", ReloadTime[0]);

                }

                // The reload prompt blinks once the chamber reaches the low-ammo limit, which is 2
                // here, 6 for the machine gun and 10 for the rifle.
                if (BulletsLeftInChamber <= 2)
                {
                    reloadFlashUI();
                }
            }

            if (machineGun)
            {


                // Uses the same firing pattern as the pistol branch, with index 1 for the prefab,
                // muzzle position and cooldown.
                if (TimeBtwShots <= 0 && BulletsLeftInChamber != 0)
                {

                    if (Input.GetMouseButton(0))
                    {
                        sFXaudioManager.Play("Machine Gun Fire");

                        cameraShake.camShakeFiring();

                        Instantiate(fireMuzzle, firePos[1].position, firePos[1].rotation);
                        Instantiate(bullet[1], firePos[1].position, firePos[1].rotation);

                        TimeBtwShots = StartTimeBtwShots[1];

                        BulletsLeftInChamber--;
                        noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;

                    }

                }
                else if (TimeBtwShots > 0)
                {
                    TimeBtwShots -= Time.deltaTime;

                }
                //Empty magazine SFX
                else if (BulletsLeftInChamber == 0 && Input.GetMouseButtonDown(0))
                {
                    sFXaudioManager.Play("Empty Gun Fire");
                }

                if (Input.GetKeyDown(KeyCode.R))
                {
                    if (TotalBulletsLeftInReserve != 0)
                    {
                        sFXaudioManager.Play("Machine Gun Reload");
                    }

                    // Schedules the index 1 reload after ReloadTime[1] seconds, calling the method
                    // by its string name.
                    Invoke("BulletReloadingMethodForMACHINE", ReloadTime[1]);

                }

                if (BulletsLeftInChamber <= 6)
                {
                    reloadFlashUI();
                }
            }

            if (rifle)
            {


                // Uses the same firing pattern again, with index 2 for the rifle.
                if (TimeBtwShots <= 0 && BulletsLeftInChamber != 0)
                {

                    if (Input.GetMouseButton(0))
                    {
                        sFXaudioManager.Play("Rifle Fire");

                        cameraShake.camShakeFiring();

                        Instantiate(fireMuzzle, firePos[2].position, firePos[2].rotation);
                        Instantiate(bullet[2], firePos[2].position, firePos[2].rotation);

                        TimeBtwShots = StartTimeBtwShots[2];

                        BulletsLeftInChamber--;
                        noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;

                    }

                }
                else if (TimeBtwShots > 0)
                {
                    TimeBtwShots -= Time.deltaTime;

                }
                //Empty magazine SFX
                else if (BulletsLeftInChamber == 0 && Input.GetMouseButtonDown(0))
                {
                    sFXaudioManager.Play("Empty Gun Fire");
                }

                if (Input.GetKeyDown(KeyCode.R))
                {
                    if (TotalBulletsLeftInReserve != 0)
                    {
                        sFXaudioManager.Play("Rifle Reload");
                    }

                    // Schedules the index 2 reload after ReloadTime[2] seconds, calling the method
                    // by its string name.
                    Invoke("BulletReloadingMethodForRIFLE", ReloadTime[2]);

                }

                if (BulletsLeftInChamber <= 10)
                {
                    reloadFlashUI();
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Aim is computed on every physics step, even while dead, but the else branch below then
        // resets the rotation to identity.
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector2 difference = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);

        // Setting transform.up points the sprite's local up axis at the cursor; the Vector2
        // becomes a Vector3 with z of 0.
        transform.up = difference; //returns a rotation which looks up towards target same as LookRotation(difference)

        if (!dead && cameraShake.gameStarted)
        {
            // The Run animation is on whenever either axis reads nonzero.
            if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                anim.SetBool("Run", true);
            }
            else
            {
                anim.SetBool("Run", false);
            }

            // Velocity is axis times speed on each axis independently, so with speed 5 and both
            // axes at 1 the vector is (5, 5), a length of about 7.07.
            float x = Input.GetAxis("Horizontal") * speed;
            float y = Input.GetAxis("Vertical") * speed;
            movement = new Vector2(x, y);

            //move
            rb.velocity = movement;
        }
        else
        {
            // Stops all movement and straightens the body while dead or before the game has
            // started.
            rb.velocity = new Vector2(0, 0);
            transform.rotation = Quaternion.identity;
        }

    }


    void OnCollisionEnter2D(Collision2D col)
    {

        // Touching a runningEnemy costs three points, applied one call at a time so healhDecrease
        // sees every value: 15 goes to 14, 13, 12, and healthIcon[4] is hidden.
        if (col.gameObject.CompareTag("runningEnemy"))
        {
            healhDecrease();
            healhDecrease();
            healhDecrease();


            if (health <= 0)
            {
                sFXaudioManager.Play("Dead");
                anim.SetTrigger("Dead");
                // Disabling the collider stops further hits from running this death path again
                // during the three-second wait before SelfDestroyAfterSeconds.
                GetComponent<BoxCollider2D>().enabled = false;
                Invoke("SelfDestroyAfterSeconds", 3);
                dead = true;

                gameOverMenu.SetActive(true);
            }
            else
            {
                // The integer Random.Range excludes its maximum, so this picks the clip "Bullet
                // Hit 1", "Bullet Hit 2" or "Bullet Hit 3".
                int randomVariable = UnityEngine.Random.Range(1, 4);
                sFXaudioManager.Play("Bullet Hit " + randomVariable);
                Instantiate(bloodParticleSystem, transform.position, transform.rotation);
            }


        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("heart"))
        {
            sFXaudioManager.Play("Heart Pickup");

            // A heart heals only while health is below maxHealth, adding 3 and re-showing the
            // first hidden icon in array order.
            if (health < maxHealth)
            {
                health += 3;

                for (int i = 0; i < healthIcon.Length; i++)
                {
                    if (!healthIcon[i].gameObject.activeInHierarchy)
                    {
                        healthIcon[i].gameObject.SetActive(true);
                        break;
                    }
                }
            }

        }

        if (col.gameObject.CompareTag("pistol"))
        {
            sFXaudioManager.Play("Pistol Reload");

            //If pistol does not exist currently(meaning already one weapon is important)
            //then presently remove every weapon and just provide pistol and set MAX bullets to pistol
            if (!pistol)
            {
                // Switching weapons discards the old reserve: it becomes 1 to 3 full pistol
                // magazines (capacity 12 gives 12, 24 or 36), and the chamber is filled to
                // capacity.
                TotalBulletsLeftInReserve = MaxBulletsThatCanBeLoaded[0] * Random.Range(1, 4);
                anim.SetBool("pistol", true);
                anim.SetBool("machineGun", false);
                anim.SetBool("rifle", false);
                pistol = true;
                machineGun = false;
                rifle = false;
                BulletsLeftInChamber = MaxBulletsThatCanBeLoaded[0];

                //For Weapon switch
                pistolIcon.gameObject.SetActive(true);
                machineGunIcon.gameObject.SetActive(false);
                rifleIcon.gameObject.SetActive(false);
            }
            //If the current weapon is already the pistol then dont change anything instead just add 1 to 3 magazines to the reserve
            else
            {
                // Picking up the weapon already held keeps the chamber as it is and adds 1 to 3
                // magazines to the reserve.
                TotalBulletsLeftInReserve += MaxBulletsThatCanBeLoaded[0] * Random.Range(1, 4);
            }


            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
        }

        if (col.gameObject.CompareTag("machineGun"))
        {
            sFXaudioManager.Play("Machine Gun Reload");

            if (!machineGun)
            {
                // The same switch as the pistol pickup, using index 1 and the machine gun animator
                // bool and icon.
                TotalBulletsLeftInReserve = MaxBulletsThatCanBeLoaded[1] * Random.Range(1, 4);
                anim.SetBool("pistol", false);
                anim.SetBool("machineGun", true);
                anim.SetBool("rifle", false);
                pistol = false;
                machineGun = true;
                rifle = false;
                BulletsLeftInChamber = MaxBulletsThatCanBeLoaded[1];

                //For Weapon switch
                pistolIcon.gameObject.SetActive(false);
                machineGunIcon.gameObject.SetActive(true);
                rifleIcon.gameObject.SetActive(false);
            }
            else
            {
                TotalBulletsLeftInReserve += MaxBulletsThatCanBeLoaded[1] * Random.Range(1, 4);
            }

            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
        }

        if (col.gameObject.CompareTag("rifle"))
        {
            sFXaudioManager.Play("Rifle Reload");

            if (!rifle)
            {
                // The same switch again, using index 2 and the rifle animator bool and icon.
                TotalBulletsLeftInReserve = MaxBulletsThatCanBeLoaded[2] * Random.Range(1, 4);
                anim.SetBool("pistol", false);
                anim.SetBool("machineGun", false);
                anim.SetBool("rifle", true);
                pistol = false;
                machineGun = false;
                rifle = true;
                BulletsLeftInChamber = MaxBulletsThatCanBeLoaded[2];

                //For Weapon switch
                pistolIcon.gameObject.SetActive(false);
                machineGunIcon.gameObject.SetActive(false);
                rifleIcon.gameObject.SetActive(true);
            }
            else
            {
                TotalBulletsLeftInReserve += MaxBulletsThatCanBeLoaded[2] * Random.Range(1, 4);
            }

            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
        }

        // An enemy bullet costs one point and is destroyed on contact; the death and hit feedback
        // match the runningEnemy collision.
        if (col.gameObject.CompareTag("enemyBullets"))
        {
            healhDecrease();

            Destroy(col.gameObject);

            if (health <= 0)
            {
                sFXaudioManager.Play("Dead");
                anim.SetTrigger("Dead");
                GetComponent<BoxCollider2D>().enabled = false;
                Invoke("SelfDestroyAfterSeconds", 3);
                dead = true;

                gameOverMenu.SetActive(true);
            }
            else
            {
                int randomVariable = UnityEngine.Random.Range(1, 4);
                sFXaudioManager.Play("Bullet Hit " + randomVariable);
                Instantiate(bloodParticleSystem, transform.position, transform.rotation);
            }

        }
    }

    private void BulletReloadingMethodForPISTOL()
    {
        if (TotalBulletsLeftInReserve > 0)
        {
            // Only the missing rounds are refilled, limited to what the reserve holds: with
            // capacity 12, chamber 3 and reserve 5, the gap of 9 is cut to 5, leaving chamber 8
            // and reserve 0.
            int difference = MaxBulletsThatCanBeLoaded[0] - BulletsLeftInChamber;

            //If ammo reserve (one instance) has bullets that is lesser than the difference(chambers capacity to add bullets) -> Replinesh all the reserves into the chamber
            if (difference > TotalBulletsLeftInReserve)
            {
                difference = TotalBulletsLeftInReserve;
            }

            BulletsLeftInChamber += difference;


            TotalBulletsLeftInReserve -= difference;

            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
            // Hides the low-ammo prompt after a reload; reloadFlashUI shows it again if the
            // chamber falls back under the limit.
            reloadFlash.gameObject.SetActive(false);
        }
        else
        {
            // With nothing in reserve, the delayed reload only plays the empty sound.
            sFXaudioManager.Play("Empty Gun Fire");
        }
    }

    private void BulletReloadingMethodForMACHINE()
    {
        if (TotalBulletsLeftInReserve > 0)
        {
            // Uses the same limited refill as the pistol, with the index 1 capacity.
            int difference = MaxBulletsThatCanBeLoaded[1] - BulletsLeftInChamber;

            //If ammo reserve (one instance) has bullets that is lesser than the difference(chambers capacity to add bullets) -> Replinesh all the reserves into the chamber
            if (difference > TotalBulletsLeftInReserve)
            {
                difference = TotalBulletsLeftInReserve;
            }

            BulletsLeftInChamber += difference;


            TotalBulletsLeftInReserve -= difference;

            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
            reloadFlash.gameObject.SetActive(false);
        }
        else
        {
            sFXaudioManager.Play("Empty Gun Fire");
        }
    }

    private void BulletReloadingMethodForRIFLE()
    {
        if (TotalBulletsLeftInReserve > 0)
        {
            // Uses the same limited refill, with the index 2 capacity.
            int difference = MaxBulletsThatCanBeLoaded[2] - BulletsLeftInChamber;

            //If ammo reserve (one instance) has bullets that is lesser than the difference(chambers capacity to add bullets) -> Replinesh all the reserves into the chamber
            if (difference > TotalBulletsLeftInReserve)
            {
                difference = TotalBulletsLeftInReserve;
            }

            BulletsLeftInChamber += difference;


            TotalBulletsLeftInReserve -= difference;

            //Printing Total Bullets left in reserve
            noOfBullets.text = BulletsLeftInChamber + " / " + TotalBulletsLeftInReserve;
            reloadFlash.gameObject.SetActive(false);
        }
        else
        {
            sFXaudioManager.Play("Empty Gun Fire");
        }
    }


    private void reloadFlashUI()
    {
        // Called once per Update frame while ammo is low, so the counter runs 4, 3, 2, 1, 0 and
        // the text toggles on every fifth call.
        if (pauseInReloadFlash == 0)
        {
            if (reloadFlash.gameObject.activeInHierarchy)
            {
                reloadFlash.gameObject.SetActive(false);
            }
            else
            {
                reloadFlash.gameObject.SetActive(true);
            }
            pauseInReloadFlash = 4;
        }
        else
        {
            pauseInReloadFlash--;
        }
    }

    private void healhDecrease()
    {

        // Icons are hidden only when health lands exactly on 12, 9, 6, 3 or 0, with icon index
        // equal to health / 3, so callers lower health one point per call.
        health--;

        if (health == 12)
        {
            healthIcon[4].gameObject.SetActive(false);
        }
        else if (health == 9)
        {
            healthIcon[3].gameObject.SetActive(false);
        }
        else if (health == 6)
        {
            healthIcon[2].gameObject.SetActive(false);
        }
        else if (health == 3)
        {
            healthIcon[1].gameObject.SetActive(false);
        }
        else if (health == 0)
        {
            healthIcon[0].gameObject.SetActive(false);
        }

    }

    void SelfDestroyAfterSeconds()
    {
        // Runs three seconds after death through Invoke, which leaves the Dead animation time to
        // play before the object is removed.
        Destroy(gameObject);
    }
}
