// Stand-in for the OneWay ad service, which can't be had here: it shows no ad and reports each ad closed,
// not completed. Only a test's own call may set CloseState to "COMPLETED".
using System;

public class OneWayAdManager : Singleton<OneWayAdManager>
{
    public event Action<string, string> OnRewardedAdCloseEvent;
    public event Action<string, string> OnInterstitialAdCloseEvent;
    public event Action<string, string> OnInterstitialImageAdCloseEvent;
    public string CloseState = "CLOSED";

    public void ShowRewardedAd(string placementId) => OnRewardedAdCloseEvent?.Invoke(placementId, CloseState);
    public void ShowInterstitialAd(string placementId) => OnInterstitialAdCloseEvent?.Invoke(placementId, CloseState);
    public void ShowInterstitialImageAd(string placementId) => OnInterstitialImageAdCloseEvent?.Invoke(placementId, CloseState);
}
