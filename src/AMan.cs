using UnityEngine;
using SA.Android.Ad;

public class AMan : MonoBehaviour
{
    public void Start()
    {
        if(SA_Singleton<AndroidAdMobController>.instance.IsInited)
        {
            // A reused controller may still carry another unit id, so it is replaced before
            // loading.
            if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(MY_INTERSTISIALS_AD_UNIT_ID))
            {
                SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
            }
            if (!IsInterstisialsAdReady)
            {
                SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
            }
        }
        else
        {
            SA_Singleton<AndroidAdMobController>.instance.Init(MY_INTERSTISIALS_AD_UNIT_ID);
            SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
            SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
        }
        // These listeners are added on every Start, whether or not the controller was already
        // initialised, and removed in OnDestroy, so a reloaded scene leaves none behind.
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
        SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
    }

    public void OnDestroy()
    {
        SA_Singleton<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
        SA_Singleton<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
    }
    
    private void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }
    
    /// <summary>
    /// An opened ad is spent, so the next one is requested at once.
    /// </summary>
    private void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
    }
    
    private static void pushADMAd()
    {
        SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
    }

    /// <summary>
    /// Ads count as off only while key 7777 holds exactly 7654, the value setD writes.
    /// </summary>
    public static bool isADisabled()
    {
        return PPEnc.getSPPI(7777, 0) == 7654;
    }

    public static bool is_a_cheatter()
    {
        return is_cheatter || PPEnc.getSPPI(7777, 1) == 0;
    }

    public static void setD()
    {
        PPEnc.setSPPI(7777, 7654);
    }
    public static void resetD()
    {
        PPEnc.setSPPI(7777, 0);
    }

    public static void addWeight( float _weight )
    {
        weightCounter += _weight;
    }

    /// <summary>
    /// Adds the weight and shows an ad once the total reaches 1, or on the sixth push since the last
    /// ad. The surplus carries over, so 0.4 + 0.7 = 1.1 shows one ad and leaves 0.1.
    /// </summary>
    public static void push( float _weight )
    {
        if (!isADisabled())
        {
            weightCounter += _weight;
            iter++;
            if(weightCounter >= 1 || iter >= 6 || is_a_cheatter())
            {
                //= Push Ad
                pushADMAd();
                // counter runs from 0 to admobAdRatio and resets on every sixth push that reaches
                // an ad.
                if (counter >= admobAdRatio)
                {
                    counter = 0;

                    if (admobCounter <= 4 && IsInterstisialsAdReady)
                    {
                        admobCounter++;
                    }
                }
                else counter++;
                
                iter = 0;
                // Subtracting 1 instead of zeroing keeps the surplus toward the next ad; an ad shown
                // before the total reached 1 leaves 0.
                weightCounter = Mathf.Max(0f, weightCounter - 1f);
            }
        }
    }

    public static bool is_cheatter = false;

    private static float weightCounter = 0;
    private static int counter = 0;
    private static int admobAdRatio = 5;
    private static int admobCounter = 0;
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    private static int iter = 0;
    
    private static bool IsInterstisialsAdReady = false;
}
