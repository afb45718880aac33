/*
 * Health display used by enemies: it subtracts hit damage and, while the last non-lethal hit is
 * under 1.5 s old, draws a background and red bar above the object. enemy writes HP in its Start,
 * before waitHP's 0.1 s delay copies it into HPAll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HPshow : MonoBehaviour {
    //最大血量
    [HideInInspector]
    public float HP = 100;
    /// <summary>
    /// Full health, used as the denominator of the red fill.
    /// </summary>
    private float HPAll;
    //攻击流血效果播放
    private bool bloodPlayDO;
    //摄像头
    private GameObject cameraOBJ;
    //血量和血量底色
    public Texture2D blood_red;
    public Texture2D blood_black;
    // Use this for initialization
    void Start () {
        cameraOBJ = GameObject.FindGameObjectWithTag("camera");
        StartCoroutine(waitHP());
    }
    //血量赋值
    IEnumerator waitHP()
    {
        yield return new WaitForSeconds(0.1f);
        HPAll = HP;
    }
    /// <summary>
    /// 受到攻击扣血
    /// </summary>
    /// <param name="HPdown"></param>
    public void hit( float HPdown)
    {
        HP -= HPdown;
        //只有血量大于0才会有流血效果；
        if (HP > 0)
        {
            bloodPlayDO = true;
            // Each hit starts a separate 1.5 s timer; the first to finish hides the bar.
            StartCoroutine(waitBloodPlay());
        }
    }
    //1.5s后关闭流血效果
    IEnumerator waitBloodPlay()
    {
        yield return new WaitForSeconds(1.5f);
        bloodPlayDO = false;
    }
    private void OnGUI()
    {
        if (bloodPlayDO)
        {
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
            Vector2 startPos = cameraOBJ.GetComponent<Camera>().WorldToScreenPoint(pos);
            // The y axis is flipped from screen space (origin bottom-left) to GUI space (origin
            // top-left).
            startPos = new Vector2(startPos.x, Screen.height - startPos.y);
            // Bar size follows full health, at least 100: HPAll 600 gives affect 150, so 150 px
            // wide and 15 px high on a 1280-px screen.
            float affect1 = HPAll / 4;
            if (affect1 < 100)
            {
                affect1 = 100;
            }
            float width = Screen.width * affect1 / 1280;
            float height = width / 10;

            if (HP < 0)
            {
                HP = 0;
            }
            //C是一个改变值，HP越少条越短
            float C = width * HP / HPAll;
            GUI.DrawTexture(new Rect(startPos.x - width / 2, startPos.y - height, width, height), blood_black);
            GUI.DrawTexture(new Rect(startPos.x - width / 2, startPos.y - height, C, height), blood_red);
        }
    }
}
