/*
 * Loads and shows Google Mobile Ads formats: static, video and cross-promotion interstitials, a
 * rewarded video and a bottom banner. Start builds one reusable AdRequest per full-screen format
 * and starts every load. Each Show method shows only an ad that has finished loading, then
 * requests the next one. Cross-promotion and more-games calls pick their action from AdConstants
 * preference numbers. A successful interstitial show clears AdConstants.shouldAdDisplay, and the
 * cross-promotion, more-games and reward paths stamp AdConstants.timeWhenLastAdShowed; AdManager
 * reads both to decide whether more ads may follow.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdController : MonoBehaviour {
	private bool rewardVideo;
	
	private InterstitialAd interstitialStatic;
	private InterstitialAd interstitialVideo;
	private InterstitialAd interstitialCrossPromo;
	
	private AdRequest interstitialStaticrequest;
	private AdRequest interstitialVideoRequest;
	private AdRequest interstitalCrossPromoRequest;
	private AdRequest rewardedVideoRequest;

	private RewardBasedVideoAd rewardBasedVideo;
	private bool rewardBasedEventHandlersSet;

	private BannerView bannerView;

	private int try3Times;
	private bool isShowCrossPromoAd;

	// Use this for initialization
	void Start () {
		// Keeps this object and its loaded ads across scene loads; DontDestroyOnLoad on a
		// component applies to its whole GameObject.
		DontDestroyOnLoad (this);
		// These four requests are built once and reused by every later load of their format, while
		// the banner builds a new request on each load.
		interstitialStaticrequest = new AdRequest.Builder().Build();
		interstitialVideoRequest=new AdRequest.Builder().Build();
		interstitalCrossPromoRequest=new AdRequest.Builder().Build();
		rewardedVideoRequest=new AdRequest.Builder().Build();

		RequestInterstitalStaticAd();
		RequestRewardedVideoAd();
		RequestCrossPromotionAd();
		RequestInterstitalVideoAd();
		RequestBannerAd();
	}
		  
	//cross promotion implementation
	void RequestCrossPromotionAd()
	{
		// A new InterstitialAd is created on every call, replacing the previous object in
		// interstitialCrossPromo. Both the show path and the failed-load retry depend on this for
		// the next load.
		interstitialCrossPromo=new InterstitialAd(AdConstants.crossPromoUnitId);
		interstitialCrossPromo.OnAdClosed+=Interstitial_OnAdLoaded;
		interstitialCrossPromo.OnAdFailedToLoad+=Interstitial_OnAdFailedToLoad;
		interstitialCrossPromo.OnAdLoaded+=Interstitial_OnAdLoaded;
		interstitialCrossPromo.LoadAd(interstitalCrossPromoRequest);
	}

	public void ShowCrossPromotionAd()
	{
		// Values 1 to 5 choose the action; any other value does nothing except update the
		// timestamp below.
		if(AdConstants.crossPromotionPreferenceItem==1)
		{
			Application.OpenURL(AdConstants.developerAccountLink);
		}
		else if(AdConstants.crossPromotionPreferenceItem==2)
		{
			Application.OpenURL(AdConstants.promotedGameLink);
		}
		else if(AdConstants.crossPromotionPreferenceItem==3)
		{
			Instantiate(Resources.Load("Menus/MoreGamesMenu"));
		}
		else if(AdConstants.crossPromotionPreferenceItem==4)
		{
			ShowInterstitalVideoAd();
		}
		else if(AdConstants.crossPromotionPreferenceItem==5)
		{
			ShowAdmobCrossPromo();
		}
		// This is stamped even when nothing showed, for example option 5 with no ad loaded, so
		// AdManager's delay restarts from this call.
		AdConstants.timeWhenLastAdShowed=Time.time;
	}

	public void ShowAdmobCrossPromo()
	{
		// The flag is set before the load check so that, if the ad isn't ready, a later load
		// failure sees a show is waiting and retries. It is cleared as soon as the ad actually
		// shows.
		isShowCrossPromoAd=true; 
		if(interstitialCrossPromo.IsLoaded())
		{
			isShowCrossPromoAd=false;
			interstitialCrossPromo.Show();
			// Clearing this tells AdManager's priority loop that a full-screen ad is up, so later
			// candidates in the same pass are skipped.
			AdConstants.shouldAdDisplay=false;
			RequestCrossPromotionAd();
		}
	}


	//interstital static ad implementation
	
	void RequestInterstitalStaticAd()
	{
		interstitialStatic=new InterstitialAd(AdConstants.interstitalUnitId);
		interstitialStatic.OnAdClosed+=Interstitial_OnAdLoaded;
		interstitialStatic.OnAdFailedToLoad+=Interstitial_OnAdFailedToLoad;
		interstitialStatic.OnAdLoaded+=Interstitial_OnAdLoaded;
		
		interstitialStatic.LoadAd(interstitialStaticrequest);
	}

	public void ShowInterstitialStaticAd ()
	{
		// When no ad has loaded nothing shows and shouldAdDisplay stays true, which lets AdManager
		// try the next priority.
		if(interstitialStatic.IsLoaded())
		{
			interstitialStatic.Show();
			AdConstants.shouldAdDisplay=false;
		}
		// Loads a new ad whether or not this one showed, as a shown interstitial can't load again.
		RequestInterstitalStaticAd();
	}

	//interstital video ad implementation

	void RequestInterstitalVideoAd()
	{
		
		interstitialVideo=new InterstitialAd(AdConstants.interstitalVideoUnitId);
		
		
		interstitialVideo.OnAdClosed+=Interstitial_OnAdLoaded;
		interstitialVideo.OnAdFailedToLoad+=Interstitial_OnAdFailedToLoad;
		interstitialVideo.OnAdLoaded+=Interstitial_OnAdLoaded;
		
		interstitialVideo.LoadAd( interstitialVideoRequest );
	}
	
	public void ShowInterstitalVideoAd()
	{
		if( interstitialVideo.IsLoaded())
		{
			interstitialVideo.Show();
			AdConstants.shouldAdDisplay=false;
		}
		RequestInterstitalVideoAd();
	}

	
	
	//intersrtial ad event handlers
	void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{

	}
	
	void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// Loads the cross-promo ad again and retries showing it 3 seconds later, at most three
		// times, and only while a show request is waiting. Any interstitial failing to load counts
		// toward these tries, and try3Times is never reset, so after three tries no more retries
		// happen for the rest of the session.
		if(try3Times<3 && isShowCrossPromoAd)
		{
			try3Times++;
			RequestCrossPromotionAd();
			Invoke("ShowAdmobCrossPromo",3f);
		}
		else if(try3Times==3)
		{
			isShowCrossPromoAd=false;
		}
	}
	
	void Interstitial_OnAdClosed(object sender,EventArgs e)
	{
		if(rewardVideo==true)
			{
			SawCompleteVideo();
			}

	}


	//rewarded video ad implementation
	void RequestRewardedVideoAd ()
	{
		// Subscribes to the shared RewardBasedVideoAd instance only once, since subscribing again
		// would run each handler twice per event. The first load also starts only here, so later
		// calls do nothing and reloads come from ShowRewardedVideo.
		if(!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo=RewardBasedVideoAd.Instance;
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			rewardBasedVideo.LoadAd(rewardedVideoRequest,AdConstants.rewardedVideoUnitId);
			rewardBasedEventHandlersSet=true;
		}
	}

	public void ShowRewardedVideo()
	{
		if(rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			NoVideoAvailable();
		}
		// A new load starts after every call, whether or not a video showed.
		rewardBasedVideo.LoadAd(rewardedVideoRequest,AdConstants.rewardedVideoUnitId);
		
	}

	//rewarded video event handlers
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
	{
		Debug.Log("///////// video loaded. ");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs e)
	{
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs e)
	{
		Debug.Log("//////// video open. ");
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, EventArgs e)
	{
		// Coins come from the reward event, not the close event, so a video closed before the
		// reward pays nothing.
		SawCompleteVideo();
		Debug.Log("//////// video rewarded. ");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs e)
	{
		Debug.Log("////// video start. ");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
	{
		Debug.Log("//////// video close. ");
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e)
	{
		Debug.Log("///////// left applciaton. ");
	}




	//banner ad implementation
	public void HideBannerAd()
	{
		bannerView.Hide();
	}
	
	public void RequestBannerAd ()
	{
		// Each call builds a new bottom SmartBanner with its own request and stores it in
		// bannerView, which ShowBannerAd and HideBannerAd act on. Until Start has called this,
		// bannerView is null.
		bannerView = new BannerView (AdConstants.bannerUnitId, AdSize.SmartBanner,AdPosition.Bottom);
		
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request); 
		
	}
	
	public void ShowBannerAd ()
	{
		bannerView.Show();
	}


	void OnGUIss()
	{
		if(GUI.Button(new Rect(0,0,Screen.width,170),"Intersitatl"))
		{
			ShowInterstitialStaticAd();
		}

		if(GUI.Button(new Rect(0,180,Screen.width,170),"rwearded video"))
		{
			ShowRewardedVideo();
		}

		if(GUI.Button(new Rect(0,360,Screen.width,170)," intersriat video "))
		{
			ShowInterstitalVideoAd();
		}

		if(GUI.Button(new Rect(0,650,Screen.width,170),"cross promo"))
		{
			ShowCrossPromotionAd();
		}
	}

	/// <summary>
	/// Works like ShowCrossPromotionAd but reads moreGamesPreferenceItem, so the two entry points
	/// can be set to different actions. AdManager calls this for the OnMoreGames state.
	/// </summary>
	public void ShowMoreGames()
	{
		if(AdConstants.moreGamesPreferenceItem==1)
		{
			Application.OpenURL(AdConstants.developerAccountLink);
		}
		else if(AdConstants.moreGamesPreferenceItem==2)
		{
			Application.OpenURL(AdConstants.promotedGameLink);
		}
		else if(AdConstants.moreGamesPreferenceItem==3)
		{
			Instantiate(Resources.Load("Menus/MoreGamesMenu"));
		}
		else if(AdConstants.moreGamesPreferenceItem==4)
		{
			ShowInterstitalVideoAd();
		}
		else if(AdConstants.moreGamesPreferenceItem==5)
		{
			ShowAdmobCrossPromo();
		}
		AdConstants.timeWhenLastAdShowed=Time.time;
	}
	
	void NoVideoAvailable()
	{
		// The static dialog fields are set before the prefab is instantiated, so they already hold
		// the message when the dialog is created.
		AlertDialogManager.descriptionText="No video available right now";
		AlertDialogManager.enableCloseButton=true;
		Instantiate(Resources.Load("SubMenus/AlertDialog"));
	}
	
	void SawCompleteVideo()
	{
		// Adds 30 coins through GameConstants. The header display is refreshed only when an object
		// tagged Header exists, so the reward still counts in scenes without one.
		GameConstants.updateCoins(GameConstants.getCoins()+30);
		if(GameObject.FindGameObjectWithTag("Header")!=null)
			GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
		AdConstants.timeWhenLastAdShowed=Time.time;
	}
	
	
	void DidntSawCompleteVideo()
	{
		AlertDialogManager.descriptionText="video not watched completely";
		AlertDialogManager.enableCloseButton=true;
		Instantiate(Resources.Load("SubMenus/AlertDialog"));
	}
}
