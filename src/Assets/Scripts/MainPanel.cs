/*
 * Shows the coin balance, grants coins after a rewarded ad, and loads the "game" scene. CoinCount
 * reads and writes CustomPlayerPref on every access, so storage holds the real balance and
 * coinText only mirrors writes. The ad-close handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainPanel : MonoBehaviour
{
    public Text coinText; //金额
    public Button freeCoinBtn; //免费按钮
    public Button startGameBtn; //开始游戏按钮
    private int coinCount;

    /// <summary>
    /// 金币数量
    /// </summary>
    public int CoinCount
    {
        // The getter re-reads storage each time, so the field only holds the last value read or
        // written.
        get
        {
            //从本地获取
            coinCount = CustomPlayerPref.Instance.GetCoinNum();
            return coinCount;
        }
        set
        {
            //更新本地
            coinCount = value;
            CustomPlayerPref.Instance.SetCoinNum(coinCount);
            if (coinText != null)
            {
                coinText.text = value.ToString();
            }
        }
    }

    private void Awake()
    {
        freeCoinBtn.onClick.AddListener(OnFreeBtnClickEvent);
        startGameBtn.onClick.AddListener(OnStartGameBtnClickEvent);
        OneWayAdManager.Instance.OnRewardedAdCloseEvent += OnRewardedAdCallBack;
    }

    void Start()
    {
        // Reading the stored value and assigning it back is what fills coinText at startup.
        CoinCount = CoinCount;
    }

    void Update()
    {
    }

    private void OnDestroy()
    {
        freeCoinBtn.onClick.RemoveListener(OnFreeBtnClickEvent);
        startGameBtn.onClick.RemoveListener(OnStartGameBtnClickEvent);
        OneWayAdManager.Instance.OnRewardedAdCloseEvent -= OnRewardedAdCallBack;
    }

    /// <summary>
    /// 免费点击
    /// </summary>
    private void OnFreeBtnClickEvent()
    {
        OneWayAdManager.Instance.ShowRewardedAd("YOUR_REWARDED_PLACEMENT_ID");
    }


    //回调函数
    private void OnRewardedAdCallBack(string placeId, string state)
    {
        // Only closes for this placement pay out: 50 coins on any close, 200 when the state is
        // COMPLETED. For example, 120 stored coins become 320 after a completed ad.
        if (placeId == "YOUR_REWARDED_PLACEMENT_ID")
        {
            int coinPart = 50;
            if (state == "COMPLETED")
            {
                coinPart = 200;
            }

            CoinCount = CoinCount + coinPart;
        }
    }

    //开始游戏肯定
    private void OnStartGameBtnClickEvent()
    {
        SceneManager.LoadScene("game");
    }
}
