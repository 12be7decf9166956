/*
 * Destroys its own GameObject by scheduling SelfDestroyAfterSeconds through Invoke after
 * destroyTime seconds.
 */
using UnityEngine;

public class selfDestroy : MonoBehaviour
{
    public float destroyTime;
    void Update()
    {
        Invoke("SelfDestroyAfterSeconds", destroyTime);
    }

    void SelfDestroyAfterSeconds()
    {
        Destroy(gameObject);
    }
}
