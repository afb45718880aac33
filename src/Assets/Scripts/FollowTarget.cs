/*
 * Keeps this object at the offset from target it had at Start, easing toward that point each frame
 * with SmoothDamp over roughly smoothTime seconds.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public Transform target;

    private float posOffsetX;
    private float posOffsetY;
    private float posOffsetZ;

    public float smoothTime = 0.3f;

    /// <summary>
    /// SmoothDamp reads and updates this between frames; it must persist for smooth motion.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        posOffsetX = transform.position.x - target.position.x;
        posOffsetY = transform.position.y - target.position.y;
        posOffsetZ = transform.position.z - target.position.z;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 targetPos = new Vector3(target.position.x + posOffsetX,
            target.position.y + posOffsetY, target.position.z + posOffsetZ);
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
    }
}
