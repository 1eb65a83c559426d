/*
 * Checks the ad scripts against the ad stubs: that MainMenu initializes Unity Ads and AdsManager
 * outlives a scene load, that buttons show an ad only when one is ready, and that rewarded videos
 * are recorded under "RewardAd".
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void AdsManagerInitializesUnityAdsAndSurvivesSceneLoads ()
	{
		Assert.Contains ("Unity Ads initialized: unity-game-id-placeholder", output.ToString ());
		Run ("call Menu LoadLevel Level1", "wait 0.1");
		Assert.True (Object.FindObjectOfType<AdsManager> ());
	}

	[Theory]
	[InlineData ("AdsManager ShowAd")]
	[InlineData ("ShowAds showUnityAds")]
	public void AUnityAdShowsOnlyWhenOneIsReady (string button)
	{
		Run ("call " + button);
		Assert.Equal (1, Count ("Unity ad shows"));
		// An empty id makes the stub's IsReady false, so the second press adds no "Unity ad shows"
		// line.
		Advertisement.Initialize ("");
		Run ("call " + button);
		Assert.Equal (1, Count ("Unity ad shows"));
	}

	[Fact]
	public void ShowAddsShowsTheAdmobInterstitialMadeFromItsId ()
	{
		Run ("call ShowAds showAdds");
		Assert.Contains ("AdMob interstitial shows: admob-interstitial-id-placeholder", output.ToString ());
	}

	[Fact]
	public void AFinishedRewardVideoSetsRewardAdTo1AndNoReadyAdSetsIt2 ()
	{
		Run ("call AdsManager ShowRewardAd");
		Assert.Equal (1, PlayerPrefs.GetInt ("RewardAd"));
		Advertisement.Initialize ("");
		Run ("call AdsManager ShowUnityRewardVideo");
		Assert.Equal (2, PlayerPrefs.GetInt ("RewardAd"));
		// Call prints a non-void return value, so the output ends with ShowUnityRewardVideo's
		// False.
		Assert.EndsWith ("False", output.ToString ().Trim ());
	}
}
