/*
 * Pause panel. Resume shows an interstitial image ad, and only its close event grants coins,
 * restores time and hides the panel. The main button unpauses and loads the main scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
    public Button resumeBtn;
    public Button mainBtn;
    private gameManage gm;
    private void Awake()
    {
        resumeBtn.onClick.AddListener(OnResumeBtnClick);
        mainBtn.onClick.AddListener(OnMainBtnClick);
        // Subscribed while the panel exists and removed in OnDestroy.
        OneWayAdManager.Instance.OnInterstitialImageAdCloseEvent += OnInterstitialImageAdCallBack;
    }
    private void Start()
    {
        gm = GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>();
    }

    private void OnDestroy()
    {
        resumeBtn.onClick.RemoveListener(OnResumeBtnClick);
        mainBtn.onClick.RemoveListener(OnMainBtnClick);
        OneWayAdManager.Instance.OnInterstitialImageAdCloseEvent -= OnInterstitialImageAdCallBack;
    }
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
    private void OnResumeBtnClick()
    {
        SourceManager.Instance.PlayAudio("Button1");
        OneWayAdManager.Instance.ShowInterstitialImageAd("YOUR_INTERSTITIAL_IMAGE_PLACEMENT_ID");
    }
    private void OnInterstitialImageAdCallBack(string placeId, string state)
    {
        if (placeId == "YOUR_INTERSTITIAL_IMAGE_PLACEMENT_ID")
        {
            // 10 coins for any close state, 20 when "COMPLETED".
            int addCount = 10;
            if (state == "COMPLETED")
            {
                addCount = 20;
            }
            gm.coinAdd(addCount);
        }
        // The game stays frozen until the ad-closed event arrives.
        Time.timeScale = 1;
        Show(false);
    }
    private void OnMainBtnClick()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("main");
        SourceManager.Instance.PlayAudio("Button3");
    }
}
