using UnityEngine;
/// <summary>
/// Serializable so lists of it are editable in the Inspector.
/// </summary>
[System.Serializable]
public class PlayerBodyInfo
{
    //id
    public int id;
    //sprite
    public Sprite sprite;
    //价格
    public int price;
    //健康值
    public int health;
}
