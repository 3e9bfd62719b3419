/*
 * Runs the Google Mobile Ads interstitial and banner. On start it loads one interstitial, and it
 * mirrors readiness in AdController.adMobInterstitialsReady. Failed loads are retried a limited
 * number of times. Closing an ad reports "adDone" to AdController and loads the next one. Event
 * handlers are attached only while the component is enabled.
 */
using UnityEngine;

public class tsAdMob : MonoBehaviour
{
	public bool skipAdMob;

	/// <summary>
	/// Starts at 3 and is reset to 3 only when an ad is actually shown. With 3, a failure leaves 2
	/// and reloads, a second failure leaves 1 and reloads, and a third failure leaves 0 and stops.
	/// </summary>
	private int interstitialRetry;

	public tsAdMob()
	{
		interstitialRetry = 3;
	}

	/// <summary>
	/// With skipAdMob set, nothing is loaded. The ready flag then keeps whatever value it already
	/// had.
	/// </summary>
	public virtual void Start()
	{
		if (!skipAdMob)
		{
			GoogleMobileAd.Init();
			AdController.adMobInterstitialsReady = false;
			GoogleMobileAd.LoadInterstitialAd();
		}
	}

	public virtual void OnEnable()
	{
		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
	}

	public virtual void OnDisable()
	{
		GoogleMobileAd.OnInterstitialLoaded -= OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
	}

	/// <summary>
	/// The ready flag is cleared even when no ad was ready to show. OnInterstisialsLoaded is what
	/// sets it again.
	/// </summary>
	public virtual void showInterstitial()
	{
		if (GoogleMobileAd.IsInterstitialReady)
		{
			GoogleMobileAd.ShowInterstitialAd();
			interstitialRetry = 3;
		}
		AdController.adMobInterstitialsReady = false;
	}

	public virtual void cacheInterstitials()
	{
		Debug.Log("Trying to cache Admob Interstitial");
		GoogleMobileAd.LoadInterstitialAd();
	}

	public virtual void OnInterstisialsLoaded()
	{
		Debug.Log("AdMob Inter (Ok): interstitialReceived");
		AdController.adMobInterstitialsReady = true;
	}

	public virtual void OnInterstitialFailedLoading()
	{
		Debug.Log("AdMob Inter (Fail): OnInterstitialFailedLoading");
		AdController.adMobInterstitialsReady = false;
		interstitialRetry--;
		if (interstitialRetry > 0)
		{
			GoogleMobileAd.LoadInterstitialAd();
		}
	}

	/// <summary>
	/// DontRequireReceiver keeps SendMessage from raising an error if AdController has no adDone
	/// method. Reloading right away gets the next interstitial ready.
	/// </summary>
	public virtual void OnInterstisialsClosed()
	{
		Debug.Log("AdMob: interstitialClosed");
		GameObject.Find("AdController").SendMessage("adDone", SendMessageOptions.DontRequireReceiver);
		cacheInterstitials();
	}

	/// <summary>
	/// Accepts "show", "hide" or "remove". Any other string is ignored.
	/// </summary>
	public virtual void adMobBannerAction(string action)
	{
		if (action == "show")
		{
			GoogleMobileAd.ShowBanner();
		}
		else if (action == "hide")
		{
			GoogleMobileAd.HideBanner();
		}
		else if (action == "remove")
		{
			GoogleMobileAd.DestroyBanner();
		}
	}
}
