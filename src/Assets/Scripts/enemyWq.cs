/*
 * Enemy weapon part that deals atkCount to a "Player" on collision, then ignores every collision
 * for 0.2 seconds so one contact does not hurt on repeated physics steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyWq : MonoBehaviour
{
    public float atkCount;
    private bool hitDO;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnCollisionEnter(Collision other)
    {
        // Any collision during the lockout is ignored, not only collisions with the player.
        if (hitDO)
        {
            return;
        }
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<playerControl>().HPdown(atkCount);
            hitDO = true;
            StartCoroutine(waitHitDO());
        }
    }
    IEnumerator waitHitDO()
    {
        yield return new WaitForSeconds(0.2f);
        hitDO = false;
    }
}
