/*
 * Enemy behaviour. It chases a lagging proxy point that follows the player, fires bullet bursts in
 * range, and takes damage from "wq" weapon collisions. On death it pays out coins and reports to
 * gameManage. The proxy uses a FollowTarget with smoothTime = smoothFollowTime, so a larger value
 * makes the enemy steer and aim at where the player was. Health is tracked both here and in
 * HPshow, which only draws the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy : MonoBehaviour
{
    //敌人血量
    public float HP;
    //敌人攻击距离
    public float atkDist;
    //敌人下次发射时间；
    public float atkCD;
    //敌人每次发射时间；
    public float atkCD2;
    //敌人子弹预设体
    public GameObject bullet;
    //敌人连续发射次数
    public int fireCount;
    //跟随速度
    public float smoothFollowTime;
    //敌人下次发射时间；
    private float timeTemp;
    //第三人称下的跟随点；
    private Transform targetPoint;
    //自身刚体
    private Rigidbody rig;
    //位置信息；
    private Vector3 pos;
    ////玩家位置；
    private Transform player;
    //游戏管理
    private gameManage gm;
    ////敌人发射子弹伤害
    public float atkCount_bullet = 6;
    /// <summary>
    /// Set once death is handled, so Die and the gameManage calls run only once.
    /// </summary>
    private bool gameOverDO;
    ////挨打一次只能掉一次血；
    private bool hitDO;
    //移动速度
    public float forceCount;
    //死亡时硬币数量
    public int coinCount;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
        // Set before HPshow's 0.1 s delayed capture, so the bar's full value is this enemy's HP.
        GetComponent<HPshow>().HP = HP;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        // One proxy point is spawned per enemy at the player's position.
        targetPoint = Instantiate(Resources.Load("targetPoint") as GameObject, player.position, Quaternion.identity).transform;
        targetPoint.gameObject.GetComponent<FollowTarget>().smoothTime = smoothFollowTime;
        targetPoint.gameObject.GetComponent<FollowTarget>().target = player;
        rig = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        Vector3 targetDir = targetPoint.position - transform.position;
        Quaternion targetRotation = Quaternion.LookRotation(targetDir);
        transform.rotation = targetRotation;
        // Forces z back to 0 each physics step, keeping the enemy on the XY plane.
        transform.position = new Vector3(transform.position.x, transform.position.y,0);
        // Beyond atkDist it pushes forward along its facing. Inside it fires, but only if a bullet
        // prefab is set and the cooldown has passed.
        if (Vector3.Distance(targetPoint.position, transform.position) >= atkDist)
        {
            rig.AddRelativeForce(Vector3.forward * forceCount);
        }
        else if(bullet && Time.time > timeTemp)
        {
            // The cooldown starts with the burst: with atkCD 3, fireCount 3 and atkCD2 0.2, a 0.6
            // s burst begins every 3 s; if atkCD is shorter than a burst, bursts overlap.
            timeTemp = Time.time + atkCD;
            StartCoroutine(fire());
        }
    }
    IEnumerator fire()
    {
        int i = 0;
        while(i < fireCount)
        {
            // Each bullet's damage is overwritten with atkCount_bullet.
            Instantiate(bullet, transform.position, transform.rotation).GetComponent<bullet>().atkCount = atkCount_bullet;
            Instantiate(Resources.Load("FX/FX_fire") as GameObject, transform.position, transform.rotation);
            yield return new WaitForSeconds(atkCD2);
            i++;
        }
    }
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "wq" && !hitDO)
        {
            // Damage is weapon speed / 5 plus the root object's wq.atkCount: speed 10 with
            // atkCount 3 deals 2 + 3 = 5.
            float hitCount = collisionInfo.gameObject.GetComponent<Rigidbody>().velocity.magnitude / 5f ;
            hitCount += FindUpParent(collisionInfo.transform).gameObject.GetComponent<wq>().atkCount;
            GetComponent<HPshow>().hit(hitCount);
            HP -= hitCount;
            if (HP <= 0 && !gameOverDO)
            {
                // Destroy takes effect at the end of the frame, so the calls below still run.
                Die();
                gm.enemyDie();
                gameOverDO = true;
                gm.niceHit();

            }
            // The effect spawns at the first contact point.
            Instantiate(Resources.Load("FX/FX_hit") as GameObject, collisionInfo.contacts[0].point, Quaternion.identity);
            hitDO = true;
            StartCoroutine(waitHitDO());
        }
    }
    private void Die()
    {
        Instantiate(Resources.Load("FX/FX_die") as GameObject, transform.position, Quaternion.identity);
        Instantiate(Resources.Load("jls") as GameObject, transform.position, Quaternion.identity);
        gm.coinAdd(coinCount);
        // Spawns coinCount coin objects in addition to crediting the same amount.
        for(int i = 0;i < coinCount;i++)
        {
            Instantiate(Resources.Load("coin") as GameObject, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
    IEnumerator waitHitDO()
    {
        yield return new WaitForSeconds(0.2f);
        hitDO = false;
    }
    /// <summary>
    /// Recurses upward and returns the topmost ancestor, or zi itself if it has no parent.
    /// </summary>
    private Transform FindUpParent(Transform zi)
    {
        if(zi.parent == null)
        {
            return zi;
        }
        else
        {
            return FindUpParent(zi.parent);
        }
    }
}
