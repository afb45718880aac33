using System;
using UnityEngine;

[Serializable]
public class PlayerBodyInfo
{
    public int id; //身体类型编号
    public Sprite sprite; //身体图片
    public int price; //价格
    public int health; //附加生命值
}
