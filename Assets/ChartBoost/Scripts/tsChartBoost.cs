/*
 * Wraps the Chartboost SDK to preload a More Apps page and a HomeScreen interstitial, and to show
 * them. It tracks readiness in the shared AdController.chartBoostReady flag: the SDK's cache
 * callback sets it, and showChartBoost clears it after showing an ad and asking for the next one.
 * The SDK callbacks are attached only while the component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

public class tsChartBoost : MonoBehaviour
{
	[NonSerialized]
	public static string adAction;

	private string location;

	public bool disable;

	static tsChartBoost()
	{
		adAction = string.Empty;
	}

	public tsChartBoost()
	{
		location = "None";
	}

	/// <summary>
	/// Waits one second after the scene starts before the first cache requests go out.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static SDK events from
	/// holding a disabled or destroyed component.
	/// </summary>
	public virtual void OnEnable()
	{
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
	}

	public virtual void OnDisable()
	{
		ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
	}

	public virtual void showMoreGames()
	{
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}

	/// <summary>
	/// Raising the shared flag here is the only way showChartBoost ever shows an interstitial.
	/// </summary>
	public virtual void didCacheInterstitial(ChartboostSDK.CBLocation loc)
	{
		AdController.chartBoostReady = true;
		Debug.Log("CHART: didCacheInterstitial" + loc);
	}

	public virtual void didFailToLoadInterstitial(ChartboostSDK.CBLocation loc, ChartboostSDK.CBImpressionError error)
	{
		Debug.Log("CHART: didFailToCacheInterstitialEvent, location: " + loc + " , error: " + error);
	}

	/// <summary>
	/// Run as a coroutine. With the flag false it does nothing. Otherwise it shows the ad, waits
	/// one second, requests the next interstitial and then lowers the flag, so a new cache callback
	/// is needed before the next show.
	/// </summary>
	public virtual IEnumerator showChartBoost()
	{
		if (AdController.chartBoostReady)
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
			yield return new WaitForSeconds(1f);
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
			AdController.chartBoostReady = false;
		}
	}
}
