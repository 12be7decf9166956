using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float bulletLifeTime;
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame along the bullet's own up axis.
        rb.velocity = transform.up*speed;
        // This runs every frame, so each frame queues another call. The first one to fire removes
        // the bullet after bulletLifeTime.
        Invoke("DestroyBullet",bulletLifeTime);
   
    }

    private void OnTriggerEnter2D(Collider2D col) 
    {
        // A bullet is used up on terrain or on a machine-gun enemy. Other tags pass through.
        if(col.gameObject.CompareTag("Terrain"))
        {
            Destroy(gameObject);
        }
        if(col.gameObject.CompareTag("machineGunEnemy"))
        {
            Destroy(gameObject);
        }
    }

    void DestroyBullet()
    {
        Destroy(gameObject);
    }
 }
