/*
 * Reads the saved level and tells gameManage how many enemies must die. It then spawns that many
 * enemies, one every createCD seconds, at a random left or right edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public int[] enemyCountForLevel;
    private int level;
    private int levelTemp;
    public float createCD;
    public GameObject[] enemyForLevel;
    // Start is called before the first frame update
    void Start()
    {
        level = CustomPlayerPref.Instance.GetLevel();
        // Clamps to the last table entry; with 4 entries, saved level 7 uses
        // enemyCountForLevel[3].
        if(level >= enemyCountForLevel.Length)
        {
            level = enemyCountForLevel.Length;
        }
        GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>().enemyCount = enemyCountForLevel[level - 1];
        StartCoroutine(createEnemy());
        levelTemp = level;
    }

    IEnumerator createEnemy()
    {
        int i = 0;
        while(i < enemyCountForLevel[level - 1])
        {
            yield return new WaitForSeconds(createCD);
            int temp = 1;
            // Values 51 to 99 (49 of 100) put the spawn at x = -25, otherwise +25; y is an integer
            // from -20 to 19.
            if (Random.Range(0, 100) > 50)
            {
                temp = -1;
            }
            Vector3 pos = new Vector3(25 * temp, Random.Range(-20, 20), 0);
            if(levelTemp >= enemyForLevel.Length)
            {
                levelTemp = enemyForLevel.Length;
            }
            // Regular spawns pick from the first levelTemp-1 prefabs and the final enemy is prefab
            // levelTemp-1; at level 3 that is indices 0–1, then 2.
            if (i != enemyCountForLevel[level - 1] - 1)
            {
                Instantiate(enemyForLevel[Random.Range(0, levelTemp - 1)], pos, Quaternion.identity);
            }
            else
            {
                Instantiate(enemyForLevel[levelTemp - 1] , pos, Quaternion.identity);
            }
            i++;
        }
    }
}
