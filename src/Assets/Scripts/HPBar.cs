/*
 * Tracks hit points and, for 1.5 seconds after each non-lethal hit, draws a health bar with
 * immediate-mode GUI just above the object's screen position. The full-bar value is copied from HP
 * after a short delay, and the red fill is drawn as a share of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HPBar : MonoBehaviour
{
    [HideInInspector]
    public float HP = 100f;
    private float MaxHP;
    //允许显示状态值的标志
    private bool AllowToShowHP = false;
    private GameObject CameraObj;

    public Texture2D blood_red;//红色的血
    public Texture2D blood_black;//黑色的血，就是血槽

    // Start is called before the first frame update
    void Start()
    {
        CameraObj = GameObject.FindGameObjectWithTag("camera");
        StartCoroutine(DelayToInitHP());
    }

    //为什么要延迟几帧再赋值给MaxHP，是因为前几秒血不满
    IEnumerator DelayToInitHP()
    {
        yield return new WaitForSeconds(0.1f);
        MaxHP = HP;
    }

    //计算伤害
    public void ComputeDamage(float HPdown)
    {
        HP -= HPdown;
        //只有还没有死的情况下才显示状态值，并且延迟一会儿再销毁血量条
        if (HP > 0)
        {
            AllowToShowHP = true;
            // Every hit starts its own timer that clears the flag 1.5 s later.
            StartCoroutine(DelayToHideBloodBarShow());
        }
    }

    IEnumerator DelayToHideBloodBarShow()
    {
        yield return new WaitForSeconds(1.5f);
        AllowToShowHP = false;
    }

    private void OnGUI()
    {
        if (AllowToShowHP)
        {
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
            Vector2 startPos = CameraObj.GetComponent<Camera>().WorldToScreenPoint(pos);
            // Screen points count y upward from the bottom, GUI rects count it downward from the
            // top, so y is flipped.
            startPos = new Vector2(startPos.x, Screen.height - startPos.y);
            // The bar grows with max HP but never goes below the 100 base: MaxHP 400 gives 100,
            // MaxHP 800 gives 200.
            float affect1 = MaxHP / 4;
            if (affect1 < 100)
            {
                affect1 = 100;
            }
            // Scaled to a 1280-pixel reference width: affect 100 on a 1280-wide screen gives 100
            // px wide, 10 px high.
            float width = Screen.width * affect1 / 1280;
            float height = width / 10;
            // Clamping keeps the red fill from getting a negative width.
            if (HP < 0)
            {
                HP = 0;
            }
            //C是一个改变值，HP越少条越短
            float C = width * HP / MaxHP;
            // The black background is drawn first, then the red fill on top from the same left
            // edge.
            GUI.DrawTexture(new Rect(startPos.x - width / 2, startPos.y - height, width, height), blood_black);
            GUI.DrawTexture(new Rect(startPos.x - width / 2, startPos.y - height, C, height), blood_red);
        }
    }
}
