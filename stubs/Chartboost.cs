// Stand-in for the Chartboost ad service: no ads are served here, it only says what it would show.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Pause = new CBLocation("Pause");
		readonly string name;

		CBLocation(string name) => this.name = name;

		public override string ToString() => name;
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static bool isInitialized() => true;

		public static void cacheInterstitial(CBLocation location) => cached.Add(location);

		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

		public static void showInterstitial(CBLocation location)
		{
			if (hasInterstitial(location))
				Debug.Log("Chartboost interstitial shows at " + location);
		}
	}
}
