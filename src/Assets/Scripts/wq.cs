using UnityEngine;

/// <summary>
/// Only carries atkCount, which is public so it can be set in the Inspector.
/// </summary>
public class wq : MonoBehaviour
{
    public float atkCount;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
