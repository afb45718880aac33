using System;
using UnityEngine;

/// <summary>
/// Shop entry; the arrows assume ids run from 1 to the list count.
/// </summary>
[Serializable]
public class PlayerToolInfo
{
    public int id; //工具编号
    public Sprite sprite; //工具图片
    public int price; //工具价格
    public int attack; //附加攻击值
}
