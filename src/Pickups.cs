using UnityEngine;

public class Pickups : MonoBehaviour
{
    public float destroyTime; //uncollected pickup should be destroyed
    public GameObject pickUpParticles;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //destroys if not collected from player
        Invoke("DestroyAfterSeconds",destroyTime);
    }

    void DestroyAfterSeconds()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.CompareTag("Player"))
        {

            //object is destroyed and a particle is shown
            Instantiate(pickUpParticles,transform.position,transform.rotation);
            Destroy(gameObject);
        }
    }
}
