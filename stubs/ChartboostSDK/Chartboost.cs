// Stand-in for the Chartboost ad service: nothing is fetched or shown; each ad asked for prints one
// line, and the more-apps page reports itself closed at once.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public string name;

		public static CBLocation locationFromName(string name)
		{
			return new CBLocation {name = name};
		}
	}

	public static class Chartboost
	{
		public static event Action didCloseMoreApps;

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("ad: interstitial " + location.name);
		}

		public static void showMoreApps(CBLocation location)
		{
			Console.WriteLine("ad: more apps page " + location.name);
			didCloseMoreApps?.Invoke();
		}
	}
}
