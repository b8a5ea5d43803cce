// Plain stand-ins for the game's plug-ins: Google Analytics (GoogleAnalyticsV4), EasyTween and the
// ad services. No analytics are sent and no ads are shown: each prints what it would do.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public List<string> screens = new List<string> ();

	public void LogScreen (string title)
	{
		screens.Add (title);
		Debug.Log ("Analytics screen: " + title);
	}
}

// Toggles its panel open and closed.
public class EasyTween : MonoBehaviour
{
	public void OpenCloseObjectAnimation () => gameObject.SetActive (!gameObject.activeSelf);
}

public static class AlternateAdCall
{
	public static void CallInterstitialAd (string location) => Debug.Log ("Ad: interstitial shown at " + location);
}

namespace SelteMex
{
	public interface IuserInIcentivizedCallback
	{
		void incentivizeUsers ();
	}

	public static class TenlogixAds
	{
		public static void loadChartboostInter (string location) => Debug.Log ("Ad: interstitial loaded for " + location);
	}

	// Plays no video and reports it watched to the end.
	public static class MelrovikAds
	{
		public static void showVideoAd (IuserInIcentivizedCallback callback)
		{
			Debug.Log ("Ad: rewarded video watched");
			callback.incentivizeUsers ();
		}
	}
}
