// Stand-in for the ad service: no ad is ever shown; a request is counted and logged.
using UnityEngine;

public class AdmobManager : MonoBehaviour {
    public int interstitialCount;

    public void ShowInterstitial()
    {
        interstitialCount++;
        Debug.Log("AdmobManager: an interstitial ad would show here");
    }
}
