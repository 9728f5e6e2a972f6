// Stand-in for the Google Mobile Ads and StartApp ad services, which can't be reached here: a load
// succeeds at once, with no network, and showing or hiding an ad writes a line through Debug.Log.
// StartApp has no ad to show on Back, so it declines and the app quits.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);
		public int width;
		public int height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The position is the game's AdPosition, which its own library holds.
	/// </summary>
	public class BannerView
	{
		private string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, Enum position)
		{
			this.adUnitId = adUnitId;
			Debug.Log ("Ad: banner " + adUnitId + " created at " + position);
		}

		public void LoadAd (AdRequest request)
		{
			Debug.Log ("Ad: banner " + adUnitId + " loaded");
		}

		public void Show ()
		{
			Debug.Log ("Ad: banner shown");
		}

		public void Hide ()
		{
			Debug.Log ("Ad: banner hidden");
		}
	}

	public class InterstitialAd
	{
		private string adUnitId;
		private bool loaded;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Debug.Log ("Ad: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			Debug.Log ("Ad: interstitial shown");
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd ()
		{
			Debug.Log ("StartApp: ad loaded");
		}

		public static bool onBackPressed (string gameObjectName)
		{
			Debug.Log ("StartApp: no ad to show on Back from " + gameObjectName);
			return false;
		}
	}
}
