// Stand-in for the Android Native plug-in's AdMob interstitials, written for this project: no ads
// are fetched or shown; loading always succeeds and shows are counted for the host to print.
using System;

namespace SA.Android.Ad
{
    public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
    {
        public int shownCount;
        private bool inited;
        private string interstitialUnitId = "";
        private readonly NativeEventQueue events = new NativeEventQueue();

        public bool IsInited
        {
            get { return inited; }
        }

        public string InterstisialUnitId
        {
            get { return interstitialUnitId; }
        }

        public void Init(string unitId)
        {
            inited = true;
            interstitialUnitId = unitId;
        }

        public void SetInterstisialsUnitID(string id)
        {
            interstitialUnitId = id;
        }

        public void LoadInterstitialAd()
        {
            events.Post("on_interstitial_ad_loaded", null);
        }

        public void ShowInterstitialAd()
        {
            shownCount++;
            events.Post("on_interstitial_ad_opened", null);
        }

        public void addEventListener(string name, Action handler)
        {
            events.Add(name, handler);
        }

        public void removeEventListener(string name, Action handler)
        {
            events.Remove(name, handler);
        }

        private void Update()
        {
            events.Pump();
        }
    }
}
