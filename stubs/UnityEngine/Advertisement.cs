// Stand-in for the Unity engine's ad network (Unity Ads): always has a video ready and prints a line when one is shown.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady()
		{
			return true;
		}

		public static void Show()
		{
			Console.WriteLine("Advertisement: video ad shown");
		}
	}
}
