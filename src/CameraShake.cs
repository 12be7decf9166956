using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Animator anim;
    public bool gameStarted;//to perform a little intro animation of the game

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // After 0.8 seconds the intro animation gives way to the idle state.
        Invoke("camIdle",0.8f);
        
    }

    //animation when the player collides with a enemy explosion
    public void camShakeBlast()
    {
        anim.SetTrigger("blast");
    }

    //animation when he player fires a pistol or a machine gun
    public void camShakeFiring()
    {
        anim.SetTrigger("firing");
    }


    void camIdle()
    {
        // The Animator needs the bool "GameStarted" and the triggers "blast" and "firing".
        anim.SetBool("GameStarted",true);
        gameStarted=true;
    }
}
