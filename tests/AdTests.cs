using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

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

	static int Count(string output, string line)
	{
		return output.Split(Environment.NewLine).Count(l => l.Trim()==line);
	}

	static bool DelayRestarted()
	{
		return Time.time-AdConstants.timeWhenLastAdShowed<1;
	}

	[Fact]
	public void StartLoadsTheRewardedVideoOnceAndTheBanner()
	{
		Assert.Equal(1,Count(startOutput,"///////// video loaded."));
		Assert.Equal(1,Count(startOutput,"Banner loaded: banner-unit"));
	}

	[Theory]
	[InlineData(AdConstants.States.OnMainMenu,"Banner hidden: banner-unit|Interstitial shown: interstitial-static-unit")]
	[InlineData(AdConstants.States.OnPlaying,"Banner shown: banner-unit")]
	[InlineData(AdConstants.States.OnPause,"Banner shown: banner-unit|Interstitial shown: interstitial-static-unit")]
	// The video interstitial at 2 stops the static one at 3.
	[InlineData(AdConstants.States.OnGameOver,"Banner shown: banner-unit|Interstitial shown: interstitial-video-unit")]
	// Cross promotion leaves shouldAdDisplay set, so the static one at 3 still shows.
	[InlineData(AdConstants.States.OnHalfSummaryMenu,"Banner shown: banner-unit|Interstitial shown: cross-promo-unit|Interstitial shown: interstitial-static-unit")]
	public void StateShowsItsAdsInPriorityOrder(AdConstants.States state, string ads)
	{
		string expected="current state is. "+state+"|"+ads+"|";
		Assert.Equal(expected.Replace("|",Environment.NewLine),ChangeState(state));
	}

	[Fact]
	public void DelayHoldsBackStatesButNotBecomeActive()
	{
		AdConstants.timeWhenLastAdShowed=Time.time;
		Assert.Equal("did not show the ad.OnGameOver"+Environment.NewLine,ChangeState(AdConstants.States.OnGameOver));
		string output=ChangeState(AdConstants.States.OnBecomeActive);
		Assert.StartsWith("Banner shown: banner-unit"+Environment.NewLine+"Interstitial shown: interstitial-static-unit",output);
	}

	[Fact]
	public void AdsSwitchedOffShowNothing()
	{
		AdConstants.displayAds=false;
		Assert.Equal("",ChangeState(AdConstants.States.OnGameOver)+ChangeState(AdConstants.States.OnBecomeActive));
	}

	[Fact]
	public void MoreGamesRunsWithAdsSwitchedOffAndRestartsTheDelay()
	{
		AdConstants.displayAds=false;
		Assert.Contains("OpenURL "+AdConstants.developerAccountLink,ChangeState(AdConstants.States.OnMoreGames));
		Assert.True(DelayRestarted());
	}

	[Theory]
	[InlineData("ShowMoreGames",1,"developer?id=")]
	[InlineData("ShowMoreGames",2,"details?id=")]
	[InlineData("ShowMoreGames",3,"Instantiate Menus/MoreGamesMenu(Clone)")]
	[InlineData("ShowMoreGames",4,"Interstitial shown: interstitial-video-unit")]
	[InlineData("ShowMoreGames",5,"Interstitial shown: cross-promo-unit")]
	[InlineData("ShowCrossPromotionAd",1,"developer?id=")]
	[InlineData("ShowCrossPromotionAd",2,"details?id=")]
	[InlineData("ShowCrossPromotionAd",3,"Instantiate Menus/MoreGamesMenu(Clone)")]
	[InlineData("ShowCrossPromotionAd",4,"Interstitial shown: interstitial-video-unit")]
	[InlineData("ShowCrossPromotionAd",5,"Interstitial shown: cross-promo-unit")]
	public void PreferenceItemPicksTheAction(string methodName, int item, string action)
	{
		AdConstants.moreGamesPreferenceItem=item;
		AdConstants.crossPromotionPreferenceItem=item;
		Assert.Contains(action,Send(methodName));
		Assert.True(DelayRestarted());
	}

	[Theory]
	[InlineData("ShowInterstitialStaticAd","interstitial-static-unit")]
	[InlineData("ShowInterstitalVideoAd","interstitial-video-unit")]
	public void InterstitialShowsAndLoadsAgain(string methodName, string unitId)
	{
		Assert.Equal(2,Count(Send(methodName,methodName),"Interstitial shown: "+unitId));
		Assert.False(AdConstants.shouldAdDisplay);
	}

	[Fact]
	public void RewardedVideoGivesCoinsElseOpensTheAlert()
	{
		Send("ShowRewardedVideo");
		int coins=GameConstants.getCoins();
		string output=Send("ShowRewardedVideo");
		Assert.Equal(coins+30,GameConstants.getCoins());
		Assert.Equal((coins+30).ToString(),header.GetComponent<HeaderMenuListener>().coinsText);
		Assert.True(DelayRestarted());
		Assert.EndsWith("video close. "+Environment.NewLine+"///////// video loaded. "+Environment.NewLine,output);

		AdConstants.rewardedVideoUnitId="";
		Send("ShowRewardedVideo");
		output=Send("ShowRewardedVideo");
		Assert.Equal("Instantiate SubMenus/AlertDialog(Clone)"+Environment.NewLine,output);
		Assert.Equal("No video available right now",AlertDialogManager.descriptionText);
		Assert.True(AlertDialogManager.enableCloseButton);
		Assert.Equal(coins+60,GameConstants.getCoins());
	}

	[Fact]
	public void WaitingCrossPromoRetriesOnFailedLoadsThreeTimesAtMost()
	{
		AdConstants.interstitalUnitId="";
		AdConstants.crossPromoUnitId="";
		GameObject other=new GameObject("Other");
		other.AddComponent<AdController>();
		// Only the interstitials, not Start: the rewarded video is shared, and a second set of
		// handlers on it would double the other tests' rewards.
		other.SendMessage("RequestInterstitalStaticAd");
		other.SendMessage("RequestCrossPromotionAd");
		string output=Printed(() =>
		{
			other.SendMessage("ShowAdmobCrossPromo");
			for(int i=0;i<4;i++)
				other.SendMessage("ShowInterstitialStaticAd");
		});
		Assert.Equal(3,Count(output,"Invoke ShowAdmobCrossPromo in 3s"));
	}

	[Fact]
	public void BannerLoadsShowsAndHides()
	{
		string output=Send("RequestBannerAd","ShowBannerAd","HideBannerAd");
		Assert.Equal("Banner loaded: banner-unit|Banner shown: banner-unit|Banner hidden: banner-unit|".Replace("|",Environment.NewLine),output);
	}
}
