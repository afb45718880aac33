/*
 * Game-over panel. Restart shows an interstitial ad; when the ad-closed event arrives, coins are
 * awarded for this placement and the current scene reloads. Back-to-main restores normal time and
 * loads the main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour
{
    public Button reStartBtn;
    public Button backMainBtn;
    private gameManage gm;
    private void Awake()
    {
        reStartBtn.onClick.AddListener(OnReStartBtnClick);
        backMainBtn.onClick.AddListener(OnBackMainBtnClick);
        // Added in Awake and removed in OnDestroy so the handler is unhooked when the panel goes
        // away.
        OneWayAdManager.Instance.OnInterstitialAdCloseEvent += OnInterstitialAdCallBack;
    }

    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
    }

    private void OnDestroy()
    {
        reStartBtn.onClick.RemoveListener(OnReStartBtnClick);
        backMainBtn.onClick.RemoveListener(OnBackMainBtnClick);
        OneWayAdManager.Instance.OnInterstitialAdCloseEvent -= OnInterstitialAdCallBack;
    }
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
    public void OnReStartBtnClick()
    {
        SourceManager.Instance.PlayAudio("Button1");
        OneWayAdManager.Instance.ShowInterstitialAd("YOUR_INTERSTITIAL_PLACEMENT_ID");
    }
    private void OnInterstitialAdCallBack(string placeId, string state)
    {
        if (placeId == "YOUR_INTERSTITIAL_PLACEMENT_ID")
        {
            // 25 coins for any close state, 100 when the ad reports "COMPLETED".
            int addCount = 25;
            if (state == "COMPLETED")
            {
                addCount = 100;
            }
            gm.coinAdd(addCount);
        }
        // Reloads for every ad-closed event, whatever the placement.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void OnBackMainBtnClick()
    {
        // Resets any pause or slow motion, since timeScale stays set across scene loads.
        Time.timeScale = 1;
        SceneManager.LoadScene("main");
        SourceManager.Instance.PlayAudio("Button3");
    }
}
