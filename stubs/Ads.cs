// Stand-ins for Chartboost's SDK and the ad SDK behind AdController. No ad service is rebuilt: each call
// writes one line naming itself and its location or section to standard output.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ("Default");
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public override string ToString () => name;
	}

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) => Console.WriteLine ("Chartboost.cacheInterstitial " + location);
		public static void showInterstitial (CBLocation location) => Console.WriteLine ("Chartboost.showInterstitial " + location);
		public static void cacheMoreApps (CBLocation location) => Console.WriteLine ("Chartboost.cacheMoreApps " + location);
		public static void showMoreApps (CBLocation location) => Console.WriteLine ("Chartboost.showMoreApps " + location);
	}
}

public static class AdController
{
	public const string TYPE_DISPLAY = "display";

	public static void initAdWithSectionId (string sectionId, string type) => Console.WriteLine ("AdController.initAdWithSectionId " + sectionId + " " + type);
	public static void loadAd () => Console.WriteLine ("AdController.loadAd");
}
