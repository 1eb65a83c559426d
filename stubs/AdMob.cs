/*
 * Stand-in for the AdMob plug-in's interstitial (AdMob) and for the Google Mobile Ads types that
 * src/GoogleMobileAds names: no ad is requested; show prints "AdMob interstitial shows" and its id.
 */
using System;

public class AdMob
{
	string interstitialID;

	public AdMob (string interstitialID)
	{
		this.interstitialID = interstitialID;
	}

	public void show ()
	{
		Console.WriteLine ("AdMob interstitial shows: " + interstitialID);
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
