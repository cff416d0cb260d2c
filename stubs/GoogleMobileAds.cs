// Stand-in for the Google Mobile Ads plug-in: no network; a loaded interstitial shows once, and
// each call is printed.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize { name = "320x50" };
        private string name;
        public override string ToString() => name;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        private List<string> testDevices;

        public class Builder
        {
            private readonly List<string> devices = new List<string>();

            public Builder AddTestDevice(string id)
            {
                devices.Add(id);
                return this;
            }

            public AdRequest Build() => new AdRequest { testDevices = devices };
        }

        public override string ToString() => testDevices.Count + " test devices";
    }

    public class BannerView
    {
        private readonly string unitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string unitId, AdSize size, AdPosition position)
        {
            this.unitId = unitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Engine.Print("Mobile Ads: banner " + unitId + " " + size + " " + position + " loaded (" + request + ")");
    }

    public class InterstitialAd
    {
        private readonly string unitId;
        private bool loaded;

        public InterstitialAd(string unitId)
        {
            this.unitId = unitId;
        }

        public void LoadAd(AdRequest request)
        {
            // The load completes at once, so IsLoaded is true as soon as LoadAd returns; the real
            // plug-in loads in the background and reports later.
            loaded = true;
            Engine.Print("Mobile Ads: interstitial " + unitId + " loaded (" + request + ")");
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Engine.Print("Mobile Ads: interstitial " + unitId + " shown");
        }
    }
}
