// Stand-in for the Chartboost ad SDK (the ad service is not here). cacheInterstitial loads and
// answers on the next frame with didCacheInterstitial, as the SDK answers later; showInterstitial
// shows a cached interstitial; the more-apps page only logs.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError { NoAdFound }

    public class CBLocation
    {
        readonly string _name;

        CBLocation(string name) { _name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public override string ToString() { return _name; }
    }

    public static class Chartboost
    {
        static bool _cached;

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        internal static void Reset()
        {
            _cached = false;
            didCacheInterstitial = null;
            didFailToLoadInterstitial = null;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            EngineHost.NextFrame(() =>
            {
                _cached = true;
                if (didCacheInterstitial != null) didCacheInterstitial(location);
            });
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!_cached)
            {
                Debug.Log("Chartboost: no interstitial cached at " + location);
                return;
            }
            _cached = false;
            Debug.Log("Chartboost: interstitial shown at " + location);
        }

        public static void cacheMoreApps(CBLocation location) { Debug.Log("Chartboost: more apps cached at " + location); }
        public static void showMoreApps(CBLocation location) { Debug.Log("Chartboost: more apps shown at " + location); }
    }
}
