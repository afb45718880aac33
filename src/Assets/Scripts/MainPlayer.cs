/*
 * Drives the player figure on the main screen: it swaps the body sprite and tool on request and
 * keeps the rigidbody bobbing near its start point. Start records that point and gives an initial
 * push, and FixedUpdate pushes it back once it strays more than one unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainPlayer : MonoBehaviour
{
    private SpriteRenderer bodyImg; //图像
    public List<GameObject> toolPrefabs = new List<GameObject>(); //工具预制件
    private GameObject tempToolObj; //缓存工具

    public float forceCount = 0; //力共

    private Rigidbody rig; //物理力学
    private Vector3 posTemp;

    void Awake()
    {
        bodyImg = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// 更改精灵图片
    /// </summary>
    /// <param name="sprite"></param>
    public void UpdateBodyImg(Sprite sprite)
    {
        if (bodyImg != null)
        {
            bodyImg.sprite = sprite;
        }
    }

    /// <summary>
    /// 更省工具
    /// </summary>
    /// <param name="toolId"></param>
    public void UpdateTool(int toolId)
    {
        if (tempToolObj)
        {
            Destroy(tempToolObj);
        }

        // Tool ids are 1-based, so id 1 uses toolPrefabs[0]. The previous tool is destroyed first,
        // and the prefab's HingeJoint is tied to this rigidbody.
        tempToolObj = Instantiate(toolPrefabs[toolId - 1], transform.position, transform.rotation);
        tempToolObj.transform.SetParent(transform.parent);
        tempToolObj.transform.eulerAngles += new Vector3(0, 90, 0);
        tempToolObj.GetComponent<HingeJoint>().connectedBody = GetComponent<Rigidbody>();
    }


    void Start()
    {
        posTemp = transform.position; //记录一下初始值
        rig = gameObject.GetComponent<Rigidbody>();
        rig.AddForce(Vector3.up * forceCount); //给力量
        rig.AddForce(Vector3.left * forceCount / 3);
    }

    /// <summary>
    /// Sideways pushes are a third of forceCount. With forceCount 30 and start x 0, at x 1.2 a
    /// leftward force of 10 is added each physics step. Inside one unit no force is added.
    /// </summary>
    private void FixedUpdate()
    {
        if (transform.position.x > posTemp.x + 1)
        {
            rig.AddForce(Vector3.left * forceCount / 3);
        }
        else if (transform.position.x < posTemp.x - 1)
        {
            rig.AddForce(Vector3.right * forceCount / 3);
        }

        if (transform.position.y < posTemp.y - 1) //上述距离 再 向上推进
        {
            rig.AddForce(Vector3.up * forceCount);
        }
    }


    // Update is called once per frame
    void Update()
    {
    }
}
