/*
 * Inspector entry linking a body ID to health and sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerBodyPartInfo
{
    public int ID;
    public float Health;
    public Sprite Img;
}
