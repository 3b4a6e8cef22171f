/*
 * Shows a Unity Ads video when one is ready; otherwise it does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {

	public void ShowUnityVideo()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
