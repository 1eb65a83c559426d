/*
 * Forwards UI button presses to AdsManager's AdMob interstitial and Unity ad calls.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;

public class ShowAds : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}


	public void showAdds()
	{
         AdsManager.ShowAdmobInterstitial ();
        }

    public void showUnityAds()
    {
        AdsManager.ShowUnityAd();
    }
 
   
}
