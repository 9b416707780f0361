// Stand-in for QFAdvertising, the ad service: a plain stand-in that shows no ad, it only says that one shows.
using System;

public static class QFAdvertising
{
	public static int show_ads_interval = 3;

	public static void ShowInterstitial()
	{
		Console.WriteLine("interstitial ad shows");
	}
}
