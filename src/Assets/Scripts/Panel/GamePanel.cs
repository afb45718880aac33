/*
 * Game HUD for coins and level. The CoinCount and Level setters save to CustomPlayerPref and
 * refresh the text, so coins added through gameManage.coinAdd are saved at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public Text coinNumText;
    public Text levelText;
    public Button pauseBtn;

    private int coinCount;
    private int level;
    public int CoinCount
    {
        get { return coinCount; }
        set 
        {
            coinCount = value;
            CustomPlayerPref.Instance.SetCoinNum(value);
            coinNumText.text = value.ToString(); 
        }
    }
    public int Level
    {
        get { return level; }
        set 
        {
            level = value;
            CustomPlayerPref.Instance.SetLevel(value);
            levelText.text = "关卡 " + level.ToString(); 
        }
    }
    private void Awake()
    {
        pauseBtn.onClick.AddListener(OnPauseBtnClick);
    }
    private void OnDestroy()
    {
        pauseBtn.onClick.RemoveListener(OnPauseBtnClick);
    }
    private void OnPauseBtnClick()
    {
        // Freezing time also stops WaitForSeconds coroutines until PausePanel sets timeScale back
        // to 1.
        Time.timeScale = 0f;
        SourceManager.Instance.PlayAudio("Button3");
        gameManage.Instance.ShowPausePanel();
    }
    void Start()
    {
        // Goes through the setters, which save the loaded values again and fill the labels.
        CoinCount = CustomPlayerPref.Instance.GetCoinNum();
        Level = CustomPlayerPref.Instance.GetLevel();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
