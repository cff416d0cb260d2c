/*
 * Keeps one ad object alive across scenes: the first instance survives scene loads, loads a bottom
 * banner, and preloads an interstitial and an ad from a second network. Menu code raises countADS
 * on button presses; ShowAds and ShowGoogleAds show an ad only once countADS reaches 2, then reset
 * it, and both request fresh ads on every call. ShowAds alternates networks by the parity of ads,
 * while ShowGoogleAds uses only the interstitial.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class adsController : MonoBehaviour
{
    /// <summary>
    /// Handle to the surviving instance; Awake sets it on the first object only.
    /// </summary>
    public static adsController instance = null;

    /// <summary>
    /// Mirrors the PlayerPrefs key of the same name; read in Awake and raised in ShowAds.
    /// </summary>
    private int mCountShowRaiting;

    public string bottom_banner;

    public string intersitial_banner;

    public string unity;

    public string norvarix;

    /// <summary>
    /// Starts at 1 and rises after each ad turn in ShowAds; odd values pick the second network,
    /// even values the interstitial.
    /// </summary>
    public int ads = 1;

    /// <summary>
    /// Presses counted by MenuController; reset to 0 whenever an ad turn is taken.
    /// </summary>
    public int countADS;

    public int countADSGoogle;

    private InterstitialAd interstitial;

    public int period;

    public bool norvarixLoaded;

    private void Awake() 
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // The duplicate's whole object goes, so nothing finds it by name, and it loads no ads.
            DestroyImmediate(gameObject);
            return;
        }

        mCountShowRaiting = PlayerPrefs.GetInt("mCountShowRaiting", 0);

        // Create a 320x50 banner at the bottom of the screen.
        BannerView bottomBanner = new BannerView(bottom_banner, AdSize.Banner, AdPosition.Bottom);

        // Create an ad request.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("252834494E46B57EA9A026C57157F67A")
            .AddTestDevice("785A6CA12CDE9989AFA355BDC7445FC1")
            .AddTestDevice("F3544E5D304F35BE4593053D0D831B30")
            .AddTestDevice("7C3B259B175E683C87BE19283D8FC6A0")
            .AddTestDevice("98952C649F4AA6888023638C20C48A91")
            .AddTestDevice("6BD21AA41A0A49C8FE2797D7259749BE")
            .AddTestDevice("EB10E3E62C20A031547CECF2001B24FE")
            .AddTestDevice("13D696AF95751CD45403E28FD312AF36")
            .AddTestDevice("ABE51A241F9ACF9EE5F8D6F7DE695725")
            .AddTestDevice("6F4E4C8FC793B953671D6B0D72282DAA")
            .AddTestDevice("F81659DD4A467576905D8D6F68098A40")
            .AddTestDevice("1E907EB3FC2C68B139833A17FC1130EF")
            .AddTestDevice("EFFD65729E1B91A5F4488B83E2EBD776")
            .AddTestDevice("3FE531B12A176E0CEAB835D285A60E09")
            .AddTestDevice("764C0C2721EDF67EF94C897591F339DF")
            .AddTestDevice("98952C649F4AA6888023638C20C48A91")
            .Build();

        // Load the banner with the request.
        bottomBanner.LoadAd(request);

        // The interstitial object is created once and reused; each later request reloads it.
        interstitial = new InterstitialAd(intersitial_banner);

        requestNewInterstitial();
        requestNewNorvarix();
    }

    private void requestNewInterstitial()
    {
        // A new request with the same test-device list is built on every call.
        AdRequest requestInterstitial = new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("252834494E46B57EA9A026C57157F67A")
            .AddTestDevice("785A6CA12CDE9989AFA355BDC7445FC1")
            .AddTestDevice("F3544E5D304F35BE4593053D0D831B30")
            .AddTestDevice("7C3B259B175E683C87BE19283D8FC6A0")
            .AddTestDevice("98952C649F4AA6888023638C20C48A91")
            .AddTestDevice("6BD21AA41A0A49C8FE2797D7259749BE")
            .AddTestDevice("EB10E3E62C20A031547CECF2001B24FE")
            .AddTestDevice("13D696AF95751CD45403E28FD312AF36")
            .AddTestDevice("ABE51A241F9ACF9EE5F8D6F7DE695725")
            .AddTestDevice("6F4E4C8FC793B953671D6B0D72282DAA")
            .AddTestDevice("F81659DD4A467576905D8D6F68098A40")
            .AddTestDevice("1E907EB3FC2C68B139833A17FC1130EF")
            .AddTestDevice("EFFD65729E1B91A5F4488B83E2EBD776")
            .AddTestDevice("3FE531B12A176E0CEAB835D285A60E09")
            .AddTestDevice("764C0C2721EDF67EF94C897591F339DF")
            .AddTestDevice("98952C649F4AA6888023638C20C48A91")
            .Build();
        interstitial.LoadAd(requestInterstitial);
    }

    private void requestNewNorvarix()
    {
        NorvaRixAds.LoadAd(norvarix, this);
    }

    public void ShowAds(string screen)
    { 
        // Once the stored count is 2 or more, each call adds one and saves it; below 2 it is left
        // as it is.
        if(mCountShowRaiting >= 2)
        {
            mCountShowRaiting++;
            PlayerPrefs.SetInt("mCountShowRaiting", mCountShowRaiting);
        }

        Debug.Log("show");


        if (countADS >= 2)
        {

            // Example: the first turn has ads = 1, odd, so the second network is tried; ads
            // becomes 2 and the next turn tries the interstitial. The turn is used up and countADS
            // reset even when the chosen ad is not loaded.
            if (ads % 2 == 0)
            {
                if (interstitial.IsLoaded())
                {
                    Debug.Log("adsGoogleBack");
                    interstitial.Show();
                }
            }
            else
            {
                if (NorvaRixAds.IsLoaded)
                {
                    Debug.Log("adsNorvarixBack");
                    NorvaRixAds.Show();
                }
            }
            countADS = 0;
            Debug.Log("ic ads");
            ads++;
        }
        // Both sources are requested again on every call, whether or not anything was shown.
        requestNewInterstitial();
        requestNewNorvarix();
    }

    public void ShowGoogleAds()
    {

        if (countADS >= 2)
        {
            if (interstitial.IsLoaded())
            {
                Debug.Log("adsGoogle");
                interstitial.Show();
            }
            countADS = 0;
        }

        // Counts every call, whether or not an ad was shown.
        countADSGoogle++;
        requestNewInterstitial();
       
    }
}
