/*
 * A persistent ad controller copies its inspector settings into static fields in Start,
 * initializes Unity Ads with unityAdID and creates the shared adMob instance. After that, any
 * script can call the static Show methods without a reference to this object. The Unity Ads calls
 * show an ad only when one is ready. The result of a rewarded video is stored in PlayerPrefs under
 * "RewardAd": 1 when it finished and 2 when no ad was ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class AdsManager : MonoBehaviour
{
	public enum BannerStyle
	{
		Normal,
		Smart
	}
	
	public enum BannerPosition
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}
	
	public string admobInterstitialID;
	public string admobBannerID;
	public string unityAdID;
	public string vungleAppID;
	public BannerPosition bannerPosition = BannerPosition.LowerCenter;
	public BannerStyle bannerStyle;

	private static BannerStyle admobBannerStyle;
	private static BannerPosition admobBannerPosition;

	private static bool admobAdLoaded;
	
	public static AdMob adMob;
	
	void Start()
	{
		// Keeps this object alive across scene loads so the ad setup made here stays in place.
		DontDestroyOnLoad(gameObject);

		admobBannerStyle = bannerStyle;
		admobBannerPosition = bannerPosition;
		Advertisement.Initialize (unityAdID);
		// ShowAdmobInterstitial dereferences adMob, so it must not be called before this Start has
		// run.
		adMob = new AdMob (admobInterstitialID);
		
	}
	
	
	
	public static void ShowUnityAd()
	{
		
		// Skips the call when no ad is ready or one is already on screen.
		if (Advertisement.IsReady() && !Advertisement.isShowing)
		{
			
			Advertisement.Show();
			
		}
		
	}
	
	
	
	public static void ShowAdmobInterstitial()
	{
			adMob.show ();

	}
	
	public static void ShowAdmobBanner()
	{

	}
	
	public static void DestroyAdmobBanner()
	{

	}
	
	
	
	/////Chart//////
	
	public static void ShowChartboostInterstitial()
	{
	}
	
	public static void ShowChartboostRewardVideo()
	{
	}
	
	public static void ShowVungleAd()
	{
	}
	
	
	public static void ShowAd()
	{
		if(Advertisement.IsReady() && !Advertisement.isShowing)
		{
			Advertisement.Show();
		}
	}
	void OnInterstisialsLoaded()
	{
		admobAdLoaded = true;
		
	}
	void OnInterstisialsOpen()
	{
		admobAdLoaded = false;
	}
	
	public static void ShowRewardAd()
	{
		ShowUnityRewardVideo();
	}

	
	/// <summary>
	/// Returns true as soon as the ad starts; the reward flag is written later by the callback, and
	/// only on Finished.
	/// </summary>
	public static bool ShowUnityRewardVideo()
	{
		
		// Check if UnityAds ready before calling Show method:
		
		if (Advertisement.IsReady())
		{
			
			Advertisement.Show("rewardedVideo", new ShowOptions {
				
				resultCallback = result =>
				{
					
					switch (result)
					{
						
						case ShowResult.Finished:
							PlayerPrefs.SetInt ("RewardAd",1);

						
						break;
						
						// Skipped and Failed leave "RewardAd" unchanged.
						case ShowResult.Skipped:
						
						
						break;
						
						case ShowResult.Failed:
						
						
						break;
						
					}
					
				}
				
			});
			return true;
			
		}
		// Storing 2 marks that no ad was ready, so readers of "RewardAd" can tell this apart from
		// a finished view (1).
		PlayerPrefs.SetInt ("RewardAd",2);
		return false;
		
	}
}
