using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start and check_wq have empty bodies; the class only holds Inspector fields.
/// </summary>
public class gameManageMain : MonoBehaviour
{
    //贴图
    public SpriteRenderer bodyImage;
    //武器
    public GameObject[] wq;
    //第三人称模式下的摄像头位置
    public Transform player;
    //向下的力
    public float forceCount;
    //位置信息；
    private Vector3 posTemp;
    //自身刚体
    private Rigidbody rig;
    //武器编号
    private int wqNum;
    //存储武器
    private GameObject wqTemp;
    // Start is called before the first frame update
    void Start()
    {

    }
    void check_wq()
    {

    }
}
