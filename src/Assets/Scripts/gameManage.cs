/*
 * Per-scene game controller reached through Instance. It counts enemy deaths against the target
 * set by EnemyGenerator, then shows level-complete, saves the next level and reloads the scene. It
 * also routes coin gains to GamePanel and triggers slow motion, the hit flash and the game-over
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameManage : MonoBehaviour
{
    public static gameManage Instance;
    public GameOverPanel gameOverPanel;
    public LevelCompletePanel levelCompletePanel;
    public GamePanel gamePanel;
    public PausePanel pausePanel;
    //由敌人生成器决定;
    [HideInInspector]
    public int enemyCount;
    public GameObject hitUI;
    //敌人死亡次数
    private int enemyDieCount;

    void Awake()
    {
        Instance = this;
    }
    public void ShowPausePanel()
    {
        if (pausePanel != null)
        { 
            pausePanel.Show(true);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    public void niceHit()
    {
        StartCoroutine(waitNiceHit());
    }
    IEnumerator waitNiceHit()
    {
        // WaitForSeconds uses scaled time, so at half speed the slow motion lasts about one real
        // second.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
    }
    public void enemyDie()
    {
        enemyDieCount ++;
        // Example: with enemyCount 5, the fifth death completes the level.
        if(enemyDieCount >= enemyCount)
        {
            levelCompletePanel.Show(true);
            // Saved before the reload so EnemyGenerator and GamePanel read the new level.
            CustomPlayerPref.Instance.SetLevel(CustomPlayerPref.Instance.GetLevel() + 1);
            StartCoroutine(levelComplete());
        }
    }
    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// 增加金币
    /// </summary>
    public void coinAdd(int count)
    {
        // Goes through the CoinCount setter, which also saves and updates the label.
        gamePanel.CoinCount += count;
    }
    /// <summary>
    /// 被打后ui
    /// </summary>
    public void hit()
    {
        // Switching off first makes SetActive(true) re-enable it even when already active, so its
        // enable-time behaviour replays on each hit.
        hitUI.SetActive(false);
        hitUI.SetActive(true);
    }
    /// <summary>
    /// 玩家gameOver
    /// </summary>
    public void gameOver()
    {
        StartCoroutine(waitGameOver());
    }
    IEnumerator waitGameOver()
    {
        // The game-over panel appears 1 s of scaled time after the call.
        yield return new WaitForSeconds(1);
        if (gameOverPanel != null)
        {
            gameOverPanel.Show(true);
        }
    }
}
