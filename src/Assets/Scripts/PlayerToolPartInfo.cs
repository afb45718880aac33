/*
 * Inspector entry linking a tool ID to its spawned prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerToolPartInfo
{
    public int ID;
    public GameObject prefab;
}
