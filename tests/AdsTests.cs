using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void ShowAddsShowsTheAdmobInterstitialMadeFromItsId ()
	{
		Run ("call ShowAds showAdds");
		Assert.Contains ("AdMob interstitial shows: admob-interstitial-id-placeholder", output.ToString ());
	}
}
