using UnityEngine;

public class existTime : MonoBehaviour
{
    //存在时间
    public float eTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
        // Destroys the object eTime seconds after Start, 2 by default.
        Destroy(gameObject, eTime);
    }
}
