using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share one scene and AdConstants, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class AdTests : IDisposable
{
	// One scene for the whole run, as in the game: the UI object is kept across scenes and the
	// rewarded video is one shared instance.
	static readonly GameObject ui=new GameObject("UI") { tag="UI" };
	static readonly GameObject header=new GameObject("Header") { tag="Header" };
	static readonly string startOutput;

	static AdTests()
	{
		ui.AddComponent<AdController>();
		ui.AddComponent<AdManager>();
		ui.AddComponent<AdUIHandling>();
		header.AddComponent<HeaderMenuListener>();
		startOutput=Printed(() => ui.SendMessage("Start"));
	}

	// Each test gives back the settings it found, so every test starts from the defaults.
	readonly Dictionary<FieldInfo,object> settings=typeof(AdConstants).GetFields().ToDictionary(f => f,f => f.GetValue(null));

	public void Dispose()
	{
		foreach(KeyValuePair<FieldInfo,object> setting in settings)
			setting.Key.SetValue(null,setting.Value);
	}

	static string Printed(Action action)
	{
		TextWriter console=Console.Out;
		StringWriter output=new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static string Send(params string[] methodNames)
	{
		return Printed(() => Array.ForEach(methodNames,ui.SendMessage));
	}

	static string ChangeState(AdConstants.States state)
	{
		AdConstants.currentState=state;
		return Printed(() => ui.GetComponent<AdManager>().ChangeState());
	}

	static bool DelayRestarted()
	{
		return Time.time-AdConstants.timeWhenLastAdShowed<1;
	}

	static string Lines(string lines)
	{
		return lines.Replace("|",Environment.NewLine);
	}

	[Fact]
	public void StartLoadsEveryAd()
	{
		Assert.Equal(Lines("Interstitial loaded: interstitial-static-unit|///////// video loaded. |Interstitial loaded: cross-promo-unit|Interstitial loaded: interstitial-video-unit|Banner loaded: banner-unit|"),startOutput);
	}

	// Each state's priority pass, with the rules it rests on: an empty setting skips its type, the
	// main menu hides a banner set to 0, and once an interstitial shows the pass stops.
	[Theory]
	[InlineData(AdConstants.States.OnMainMenu,"Banner hidden: banner-unit|Interstitial shown: interstitial-static-unit|Interstitial loaded: interstitial-static-unit")]
	[InlineData(AdConstants.States.OnPlaying,"Banner shown: banner-unit")]
	[InlineData(AdConstants.States.OnPause,"Banner shown: banner-unit|Interstitial shown: interstitial-static-unit|Interstitial loaded: interstitial-static-unit")]
	// The video interstitial at 2 stops the static one at 3.
	[InlineData(AdConstants.States.OnGameOver,"Banner shown: banner-unit|Interstitial shown: interstitial-video-unit|Interstitial loaded: interstitial-video-unit")]
	// The cross promotion at 2 stops the static one at 3.
	[InlineData(AdConstants.States.OnHalfSummaryMenu,"Banner shown: banner-unit|Interstitial shown: cross-promo-unit|Interstitial loaded: cross-promo-unit")]
	public void StateShowsItsAdsInPriorityOrder(AdConstants.States state, string ads)
	{
		Assert.Equal(Lines("current state is. "+state+"|"+ads+"|"),ChangeState(state));
	}

	[Fact]
	public void BecomeActiveShowsItsAdsDespiteTheDelay()
	{
		AdConstants.timeWhenLastAdShowed=Time.time;
		Assert.StartsWith(Lines("Banner shown: banner-unit|Interstitial shown: interstitial-static-unit|"),ChangeState(AdConstants.States.OnBecomeActive));
	}

	[Fact]
	public void DelayHoldsBackGameOverButNotMoreGames()
	{
		AdConstants.timeWhenLastAdShowed=Time.time;
		Assert.Equal(Lines("did not show the ad.OnGameOver|"),ChangeState(AdConstants.States.OnGameOver));
		Assert.Contains("OpenURL "+AdConstants.developerAccountLink,ChangeState(AdConstants.States.OnMoreGames));
	}

	[Fact]
	public void MoreGamesOpensTheDeveloperLinkAndRestartsTheDelay()
	{
		Assert.Equal(Lines("OpenURL "+AdConstants.developerAccountLink+"|"),Send("ShowMoreGames"));
		Assert.True(DelayRestarted());
	}

	[Fact]
	public void AdsSwitchedOffRunOnlyMoreGames()
	{
		AdConstants.displayAds=false;
		Assert.Equal("",ChangeState(AdConstants.States.OnGameOver)+ChangeState(AdConstants.States.OnBecomeActive));
		Assert.Contains("OpenURL "+AdConstants.developerAccountLink,ChangeState(AdConstants.States.OnMoreGames));
	}

	// A shown interstitial can't load again, so the second show needs a new one.
	[Theory]
	[InlineData("ShowInterstitialStaticAd","interstitial-static-unit")]
	[InlineData("ShowInterstitalVideoAd","interstitial-video-unit")]
	public void InterstitialShowsAndLoadsAgain(string methodName, string unitId)
	{
		string shownAndLoaded="Interstitial shown: "+unitId+"|Interstitial loaded: "+unitId+"|";
		Assert.Equal(Lines(shownAndLoaded+shownAndLoaded),Send(methodName,methodName));
		Assert.False(AdConstants.shouldAdDisplay);
	}

	[Fact]
	public void RewardedVideoGivesCoinsAndLoadsTheNext()
	{
		// Loads a video in case an earlier test left none.
		Send("ShowRewardedVideo");
		int coins=GameConstants.getCoins();
		string output=Send("ShowRewardedVideo");
		Assert.Equal(coins+30,GameConstants.getCoins());
		Assert.Equal((coins+30).ToString(),header.GetComponent<HeaderMenuListener>().coinsText);
		Assert.True(DelayRestarted());
		Assert.EndsWith(Lines("video close. |///////// video loaded. |"),output);
	}

	[Fact]
	public void NoRewardedVideoOpensTheAlertAndGivesNothing()
	{
		AdConstants.rewardedVideoUnitId="";
		Send("ShowRewardedVideo");
		int coins=GameConstants.getCoins();
		Assert.Equal(Lines("Instantiate SubMenus/AlertDialog(Clone)|"),Send("ShowRewardedVideo"));
		Assert.Equal("No video available right now",AlertDialogManager.descriptionText);
		Assert.True(AlertDialogManager.enableCloseButton);
		Assert.Equal(coins,GameConstants.getCoins());
	}

	// A second controller whose cross promo failed to load while a show waits for it, and whose
	// static interstitial fails to load too.
	static GameObject WaitingCrossPromo()
	{
		AdConstants.interstitalUnitId="";
		AdConstants.crossPromoUnitId="";
		GameObject other=new GameObject("Other");
		other.AddComponent<AdController>();
		// Only the interstitials, not Start: the rewarded video is shared, and a second set of
		// handlers on it would double the other tests' rewards.
		other.SendMessage("RequestInterstitalStaticAd");
		other.SendMessage("RequestCrossPromotionAd");
		other.SendMessage("ShowAdmobCrossPromo");
		return other;
	}

	// The cross promo shows and loads again; while a show waits, a failed load loads the
	// cross promo again and retries the show, three times at most.
	[Fact]
	public void CrossPromotionShowsAndRetriesAWaitingShow()
	{
		string crossPromoUnitId=AdConstants.crossPromoUnitId;
		Assert.Equal(Lines("Interstitial shown: cross-promo-unit|Interstitial loaded: cross-promo-unit|"),Send("ShowCrossPromotionAd"));
		Assert.True(DelayRestarted());

		GameObject loads=WaitingCrossPromo();
		AdConstants.crossPromoUnitId=crossPromoUnitId;
		Assert.Contains("Interstitial shown: cross-promo-unit",Printed(() => loads.SendMessage("ShowInterstitialStaticAd")));

		GameObject fails=WaitingCrossPromo();
		string output=Printed(() =>
		{
			for(int i=0;i<4;i++)
				fails.SendMessage("ShowInterstitialStaticAd");
		});
		Assert.Equal(3,output.Split(Environment.NewLine).Count(line => line=="Invoke ShowAdmobCrossPromo in 3s"));
	}

	[Fact]
	public void BannerLoadsShowsAndHides()
	{
		Assert.Equal(Lines("Banner loaded: banner-unit|Banner shown: banner-unit|Banner hidden: banner-unit|"),Send("RequestBannerAd","ShowBannerAd","HideBannerAd"));
	}
}
