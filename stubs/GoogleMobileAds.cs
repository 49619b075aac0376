// Stand-in for the Google Mobile Ads (AdMob) plugin: every request is served a blank ad, loaded on
// the frame after the request.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    // What banners and interstitials share: loading, on a hidden host's coroutine.
    public class Ad
    {
        static AdHost host;
        string adUnitId;
        public event EventHandler<EventArgs> AdLoaded;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (host == null)
            {
                GameObject g = new GameObject("AdMob");
                g.hideFlags = HideFlags.HideAndDontSave;
                host = g.AddComponent<AdHost>();
            }
            host.StartCoroutine(Serve());
        }

        IEnumerator Serve()
        {
            yield return null;
            Debug.Log("AdMob: blank ad loaded for " + adUnitId);
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }
    }

    class AdHost : MonoBehaviour { }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }
}
