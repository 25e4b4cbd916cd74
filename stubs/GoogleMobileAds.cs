// Stand-in for the Google Mobile Ads plug-in (namespace GoogleMobileAds.Api). There is no ad network: an ad
// loads at once when asked, showing it raises its opened and closed events, and a shown or destroyed ad is
// spent.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class Ad
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
#pragma warning disable 67 // never raised: no ad here fails to load, closes slowly or leaves the game
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 67
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;

        protected Ad(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // AdLoaded handlers run inside this call, before LoadAd returns; in the real plugin
            // the result comes back later, once the network answers.
            Console.WriteLine("LoadAd " + adUnitId);
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
        }

        public void Show()
        {
            loaded = false;
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        /// <summary>
        /// The size and position are ignored here, whereas the real plugin uses them to size the
        /// banner and place it on screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        private readonly List<object> settings = new List<object>();

        /// <summary>
        /// Only collects what the request asks for.
        /// </summary>
        public class Builder
        {
            private readonly AdRequest request = new AdRequest();

            private Builder Add(object setting)
            {
                request.settings.Add(setting);
                return this;
            }

            public Builder AddTestDevice(string deviceId) { return Add(deviceId); }
            public Builder AddKeyword(string keyword) { return Add(keyword); }
            public Builder SetGender(Gender gender) { return Add(gender); }
            public Builder SetBirthday(DateTime birthday) { return Add(birthday); }
            public Builder TagForChildDirectedTreatment(bool tag) { return Add(tag); }
            public Builder AddExtra(string key, string value) { return Add(key + "=" + value); }
            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public enum Gender
    {
        Male
    }
}
