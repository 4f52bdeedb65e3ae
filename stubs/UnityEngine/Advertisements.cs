// Stand-in for Unity's ad service: no ad network here, so Show writes a line for the ad and
// counts it.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static int shownCount;

		public static void Show ()
		{
			shownCount++;
			Console.WriteLine ("Advertisement: interstitial ad shown");
		}
	}
}
