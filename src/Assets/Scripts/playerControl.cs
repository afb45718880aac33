/*
 * Controls the player in the game scene: it sets up from the stored body and tool choices, follows
 * drags, tracks hit points and ends the game at zero. Start finds the camera, the player and
 * gameManage by tag. InitPlayer then takes health, sprite and tool prefab from the inspector lists
 * by matching the ids stored in CustomPlayerPref. Damage goes through HPdown, which also informs
 * HPshow and gameManage, and edge collisions keep the player inside the play area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerControl : MonoBehaviour
{
    [HideInInspector] public float HP; //生命值

    public List<PlayerBodyPartInfo> playerBodyPartInfos = new List<PlayerBodyPartInfo>();
    public List<PlayerToolPartInfo> playerToolPartInfos = new List<PlayerToolPartInfo>();

    public float mouseMove;
    public float smoothTime = 0.3f;
    public SpriteRenderer body;

    private Transform player;

    private Camera cameraObj;
    private Vector3 velocity = Vector3.zero;
    private Vector2 posMouseDown;
    private Vector2 posMouseMove;
    private Vector3 playerTempPos;
    private gameManage gm;

    private GameObject tempTool;


    // Use this for initialization
    void Start()
    {
        cameraObj = GameObject.FindGameObjectWithTag("camera").GetComponent<Camera>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        gm = GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
        InitPlayer();
    }

    /// <summary>
    /// 初始化初始显示
    /// </summary>
    private void InitPlayer()
    {
        // GetHP returns 0 when no body entry matches the stored id.
        HP = GetHP();
        GetComponent<HPshow>().HP = HP;
        body.sprite = GetBodyImgSprite();
        // The tool prefab needs a HingeJoint, which is connected to this rigidbody so the tool
        // moves with the player.
        tempTool = Instantiate(GetToolPrefab(), transform.position, transform.rotation); //工具
        tempTool.transform.eulerAngles += new Vector3(0, 90, 0); //调整一下工具的角度
        var joint = tempTool.GetComponent<HingeJoint>();
        joint.connectedBody = GetComponent<Rigidbody>();
        //判断一下 如果有工具的话 那么 就让他和角色的碰撞忽略掉

        StartCoroutine(waitFindWq());
    }


    /// <summary>
    /// 得到对应工具的预制件
    /// </summary>
    /// <returns></returns>
    private GameObject GetToolPrefab()
    {
        GameObject prefabObj = null;
        PlayerToolPartInfo obj = playerToolPartInfos.Find(t => t.ID == CustomPlayerPref.Instance.GetCurUseToolId());
        if (obj != null)
        {
            prefabObj = obj.prefab;
        }

        return prefabObj;
    }


    /// <summary>
    /// 得到当前血量的上线值
    /// </summary>
    /// <returns></returns>
    private float GetHP()
    {
        float hp = 0;
        PlayerBodyPartInfo obj = playerBodyPartInfos.Find(t => t.ID == CustomPlayerPref.Instance.GetCurUseBodyId());
        if (obj != null)
        {
            hp = obj.Health;
        }

        return hp;
    }

    /// <summary>
    /// 得到角色精灵图片
    /// </summary>
    /// <returns></returns>
    private Sprite GetBodyImgSprite()
    {
        Sprite sprite = null;
        PlayerBodyPartInfo obj = playerBodyPartInfos.Find(t => t.ID == CustomPlayerPref.Instance.GetCurUseBodyId());
        if (obj != null)
        {
            sprite = obj.Img;
        }

        return sprite;
    }

    /// <summary>
    /// After a 0.01-second wait, every child of the tool tagged wq is set to ignore collisions with
    /// the player's collider, so the attached tool does not collide with its owner.
    /// </summary>
    IEnumerator waitFindWq()
    {
        yield return new WaitForSeconds(0.01f);
        Transform[] childs = tempTool.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            if (t.tag == "wq")
            {
                Physics.IgnoreCollision(t.gameObject.GetComponent<Collider>(), GetComponent<Collider>());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Dragging is relative. A press on touchPlane records the start point, holding moves
        // toward playerTempPos plus the offset times mouseMove, and release stores the new base.
        // With mouseMove 2, dragging 0.5 right aims at playerTempPos.x + 1. A press that misses
        // touchPlane keeps the old start point.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = cameraObj.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "touchPlane")
                {
                    posMouseDown = new Vector2(hit.point.x, hit.point.y);
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            Ray ray = cameraObj.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "touchPlane")
                {
                    posMouseMove = new Vector2(hit.point.x, hit.point.y);
                    Vector3 posTemp = new Vector3(
                        (posMouseMove.x - posMouseDown.x) * mouseMove + playerTempPos.x,
                        (posMouseMove.y - posMouseDown.y) * mouseMove + playerTempPos.y,
                        0);
                    // SmoothDamp carries velocity between frames, so the player eases toward the
                    // target over smoothTime instead of jumping.
                    player.position = Vector3.SmoothDamp(player.position, posTemp, ref velocity, smoothTime);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The base becomes the actual position, not the last target, so the next drag starts
            // from where the player is.
            playerTempPos = player.position;
        }
    }

    /// <summary>
    /// HPshow is told first, then HP drops and game over is checked. gameManage.hit runs in every
    /// case, including the blow that ends the game.
    /// </summary>
    public void HPdown(float hpD) //受到伤害函数
    {
        GetComponent<HPshow>().hit(hpD);
        HP -= hpD;
        if (HP <= 0)
        {
            OnGameOver();
        }

        gm.hit();
    }

    /// <summary>
    /// Hides the body child, disables the collider, destroys the tool and spawns two objects loaded
    /// from Resources at the player's position.
    /// </summary>
    private void OnGameOver()
    {
        gm.gameOver();
        transform.Find("body").gameObject.SetActive(false);
        GetComponent<Collider>().enabled = false;
        Destroy(tempTool);
        Instantiate(Resources.Load("FX/FX_die") as GameObject, transform.position, Quaternion.identity);
        Instantiate(Resources.Load("jls") as GameObject, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// While the player touches an edge named edgeU, edgeD, edgeL or edgeR, it is placed half that
    /// edge's scale plus one unit from the edge's centre, on the inner side. For example, edgeU at
    /// y 10 with scale y 2 puts the player at y 8.
    /// </summary>
    private void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "edge")
        {
            if (other.gameObject.name == "edgeU")
            {
                transform.position = new Vector3(transform.position.x,
                    other.transform.position.y - (other.transform.localScale.y / 2 + 1), transform.position.z);
            }
            else if (other.gameObject.name == "edgeD")
            {
                transform.position = new Vector3(transform.position.x,
                    other.transform.position.y + (other.transform.localScale.y / 2 + 1), transform.position.z);
            }
            else if (other.gameObject.name == "edgeL")
            {
                transform.position = new Vector3(other.transform.position.x + (other.transform.localScale.x / 2 + 1),
                    transform.position.y, transform.position.z);
            }
            else if (other.gameObject.name == "edgeR")
            {
                transform.position = new Vector3(other.transform.position.x - (other.transform.localScale.x / 2 + 1),
                    transform.position.y, transform.position.z);
            }
        }
    }
}
