/*
 * Static helper for ads, analytics and in-app offers, shared by the game screens. The ad entry
 * points LoadAd, ShowAd and ShowPHContent first check PreferenceManager.AdsRemoved and then either
 * log or hand the work to NORRELIATapdaqHandler. Analytics goes either straight to the
 * GameAnalytics SDK or through GAManager. The interstitial methods with AdMob names forward to
 * another pair of methods instead of doing the work themselves. The AdMob event handlers are
 * instance methods that only write log lines.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdManager 
{
	public const string PACKAGE_NAME = "com.mountain.sniper.shooting.commandoe";

	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const string FB_LIKE = "https://www.facebook.com";
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";	
	public const string AFW_API_KEY = "YOUR_AFW_API_KEY";
	public const string LB_INTERSTITIAL_ID = "YOUR_LEADBOLT_INTERSTITIAL_ID";
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_LEVELCOMPLETE = "level_complete";
	public const string PH_STOREOPEN = "store_open";
	public const string PH_MAINMENU = "main_menu";
	public static string GA_GameplayTutorial_String = String.Empty;
	public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_UNIT_ID";
	public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	/// <summary>
	/// PLATFORM picks one of the two targets declared just above; it is const, so changing it needs
	/// a rebuild.
	/// </summary>
	public const int PLATFORM = P_ANDROID;

	public const string MP_BannerAd ="YOUR_MOPUB_BANNER_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_ID";
	public const string MP_VIDEO="YOUR_MOPUB_VIDEO_ID";
	
	private static BannerView bannerView;
	
	private static InterstitialAd interstitial;
	
	private static int adLoadedType = 1;
	public static bool Islaunched = false;
	public static bool isRateUsShowing = false;

	public static bool TAPJOY_INIT = false;

	public static bool areAdsInit = false;
	public static bool isBannerLoaded = false;
	public static bool isAdmobCalled = false;
	public static bool areAdsInitialized = false;

	public static bool isExitPressed = false;
	public static bool showInterstatialWhenLoaded = false;
	
	/// <summary>
	/// Calls the banner directly, with no check that bannerView is set. Use hideAdmob when the
	/// banner may not exist, since that method catches any exception from this call.
	/// </summary>
	public static void HideAdmobBanner() {
		bannerView.Hide ();
	}
	
	public static void initTapJoy()
	{
		TapjoyPlugin.RequestTapjoyConnect (TAPJOY_APP_ID,TAPJOY_APP_SECRET_KEY);
	}
	
	public static void loadBanner()
	{
	}
	
	public static void showAdmob()
	{
	}
	
	public static void hideAdmob()
	{
		try{
			// Any exception from hiding the banner is caught and discarded, so callers never see a
			// missing or failed banner.
			HideAdmobBanner ();
		}catch(Exception e)
		{
			
		}

	}
	
	public static void showInterstitial() 
	{
	}
	
	public static void ShowPHContent( string tag )
	{
		// Only logs the placement tag, and only while ads are not removed. MainMenu passes the
		// literal main_menu here.
		if (!PreferenceManager.AdsRemoved) {
			Debug.Log("+++++++++++++++++++++++++++++++++++++ showing PH tag : " + tag);
		}
	}
	
	public static void RequestAdMobInterstitial()
	{
		// Requests go to LoadMopubInterstitial, and ShowAdmobInterstitial goes to
		// ShowMopubInterstitial. Callers of the AdMob names get whatever those methods do.
		LoadMopubInterstitial();
	}
	
	public static void ShowAdmobInterstitial() 
	{
		ShowMopubInterstitial ();
	}
	
	public static void LoadMopubInterstitial()
	{
	}
	
	public static void ShowMopubInterstitial()
	{
	}
	
	public static void showLeadBolt()
	{
	}
	
	public static void loadLeadBolt()
	{	
	}
	
	public static void closeLeadBolt()
	{
	}
	
	
	#region Admob

	/// <summary>
	/// These handlers match the GoogleMobileAds event signatures. Each only writes a log line, so
	/// attaching them adds tracing and no behaviour.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	private void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	private void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	#endregion
	
	/////////////////////////// GA manager.
	
	public static void LogGAEvent(string eventString)
    {
        // Sends the string unchanged as a design event.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventString);

    }
    
	/// <summary>
	/// Scans the quantities in array order, takes the first pack holding at least pNeeded, and
	/// opens that in-app purchase. Example: with quantities 100, 500 and 1000 and pNeeded 300,
	/// index 1 is chosen. With pNeeded 2000 nothing matches, so the last pack, index 2, is used.
	/// The quantity and id arrays must be non-empty and index-aligned.
	/// </summary>
	public static void showClosestOffer (bool isCoin, int pNeeded)
	{
		int ind = -1;
                        
        if (isCoin)
        {
            for (int i=0; i<InAppHandler.CoinsQuantityArray.Length; i++)
            {
                if (InAppHandler.CoinsQuantityArray[i] >= pNeeded)
                {
                    ind = i;
                    break;
                }
            }

            // No pack is large enough, so the method falls back to the last entry in the array.
            if (ind == -1)
            {
                ind = InAppHandler.CoinsQuantityArray.Length-1;
            }

            Debug.Log("Showing Coin Offer " + InAppHandler.CoinsQuantityArray[ind] + "\t Required Were " + pNeeded);
			InAppHandler.showCustomInApp(InAppHandler.CoinsInAppIDArray[ind]);
            
            // Only the coin branch appends a BuyCoins step with the pack size to
            // Constants.promoString and logs it. The cash branch opens its offer without logging.
            Constants.promoString = Constants.promoString + ":BuyCoins" + InAppHandler.CoinsQuantityArray[ind].ToString();

            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);

        }
        else
        {
            for (int i = 0; i < InAppHandler.CashQuantityArray.Length; i++)
            {
                if (InAppHandler.CashQuantityArray[i] >= pNeeded)
                {
                    ind = i;
                    break;
                }
            }

            if (ind == -1)
            {
                ind = InAppHandler.CashQuantityArray.Length - 1;
            }

            Debug.Log("Showing Cash Offer " + InAppHandler.CashQuantityArray[ind] + "\t Required Were " + pNeeded);
            InAppHandler.showCustomInApp(InAppHandler.CashInAppIDArray[ind]);

        }        

	}

	/// <summary>
	/// Does nothing once ads are removed. Otherwise it asks NORRELIATapdaqHandler to load an ad for
	/// the current stored level number.
	/// </summary>
	public static void LoadAd() {
        if (PreferenceManager.AdsRemoved)
        {
            return;
        }
		Debug.Log("AD_LOG: ADManager.LoadTapdaq");

		SingeltonBase<NORRELIATapdaqHandler>.Instance.LoadAd(PreferenceManager.getLevelNumber());
    }

    /// <summary>
    /// Uses the same guard as LoadAd. LevelCompleteFailScript calls this both on retry and on
    /// moving to the next level.
    /// </summary>
    public static void ShowAd() {
        if (PreferenceManager.AdsRemoved)
        {
            return;
        }
		Debug.Log ("AD_LOG: ADManager.ShowTapdaq");

		SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowAd();
    }
}
