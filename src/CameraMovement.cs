using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform playerPos;
    Vector3 camerOffset;
    public Vector3 newPos;

    [Range(0.01f,1f)]
    public float smoothFactor=0.5f;
    // Start is called before the first frame update
    void Start()
    {
        //camera offset values
        camerOffset = transform.position - playerPos.position;   
    }

    void LateUpdate()
    {
        //camera should move with player
        newPos = playerPos.position + camerOffset;

        //the following code slowly changes cameras postion instead of instant change to give a smoother effect
        transform.position = Vector3.Slerp(transform.position,newPos,smoothFactor);
    }
}
