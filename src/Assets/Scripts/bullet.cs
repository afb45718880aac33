/*
 * Enemy projectile that moves along its local forward axis at speed units per second. It damages a
 * "Player" by atkCount on trigger contact, and on "Player" or "wq" it spawns a hit effect and
 * destroys itself.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
    //子弹速度
    public float speed;
    //伤害
    public float atkCount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so bullets freeze while timeScale is 0.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="other">自己碰撞的物体</param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.GetComponent<playerControl>().HPdown(atkCount);
            // The effect is moved 0.5 units toward negative z after spawning.
            Instantiate(Resources.Load("FX/FX_hit") as GameObject, transform.position, Quaternion.identity).transform.position += new Vector3(0, 0, -0.5f);
            Destroy(gameObject);
        }
        else if (other.tag == "wq")
        {
            // Other tags are ignored and the bullet flies on.
            Instantiate(Resources.Load("FX/FX_hit") as GameObject, transform.position, Quaternion.identity).transform.position += new Vector3(0, 0, -0.5f);
            Destroy(gameObject);
        }
    }
}
