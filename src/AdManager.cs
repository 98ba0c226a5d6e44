/*
 * Turns the game's current state into ad calls. Callers set AdConstants.currentState and call
 * ChangeState, which applies the display and delay gates. For the matching state it then steps
 * adPriorityNumber through 1 to 3 (0 to 3 on the main menu) and calls that state's method once per
 * number. Each state method compares the priority strings configured in AdConstants for the
 * banner, cross promotion and the two interstitials against the current number, and asks the
 * AdController on the object tagged UI to show the ones that match. The shared shouldAdDisplay
 * flag is set true before a pass and cleared by AdController when a full-screen ad shows, which
 * stops later candidates in that pass.
 */
using System.Collections;
using UnityEngine;

public class AdManager : MonoBehaviour {
	public AdManager()
	{
		
	}
	// Use this for initialization
	void Awake () 
	{
		// Keeps this object across scene loads, so ChangeState stays callable after a scene
		// change.
		DontDestroyOnLoad (this);
	}

	void Start ()
	{
		StartCoroutine("Hold");
	}

	IEnumerator Hold ()
	{
		yield return new WaitForSeconds(2);
	}

	public void ChangeState()
	{
		// Only the more-games state ignores AdConstants.shoudDisplayAds(); every other state
		// returns here when it is false.
		if(AdConstants.currentState!=AdConstants.States.OnMoreGames && AdConstants.shoudDisplayAds()==false)
		{
			return;
		}
	
		// More games and becoming active run before the time check below, so neither waits for
		// timeToDelayAds. Afterwards the method still reaches that check, but no later branch
		// matches these states.
		if(AdConstants.currentState==AdConstants.States.OnMoreGames)
		{
			AdConstants.shouldAdDisplay=true;
			MoreGames();
		}
		else if(AdConstants.currentState==AdConstants.States.OnBecomeActive)
		{
			AdConstants.shouldAdDisplay=true;
			for(int i=1;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnBecomeActiveAd();
			}
		}
		// Skips ads that come too soon after the last one. With timeToDelayAds 30, the last ad at
		// 100 s and Time.time 120 s, 30 > 20, so the method returns; at 135 s, 30 > 35 fails and
		// the state's ads run.
		if(AdConstants.timeToDelayAds>(Time.time-AdConstants.timeWhenLastAdShowed))
		{
			Debug.Log("did not show the ad."+AdConstants.currentState);
			return;
		}

		Debug.Log("current state is. "+AdConstants.currentState);
		if(AdConstants.currentState==AdConstants.States.OnGameOver)
		{
			AdConstants.shouldAdDisplay=true;
			// Lower numbers are tried first, so higher ones act as fallbacks. If the video
			// interstitial is set to "1" and the static one to "2", pass 1 shows the video when it
			// is loaded and clears shouldAdDisplay, so pass 2 does nothing. If the video isn't
			// loaded the flag stays true and pass 2 shows the static ad.
			for(int i=1;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnGameoverAd();
			}
		}
		else if(AdConstants.currentState==AdConstants.States.OnHalfSummaryMenu)
		{
			AdConstants.shouldAdDisplay=true;
			for(int i=1;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnHalfSummaryMenuAd();
			}
		}
		else if(AdConstants.currentState==AdConstants.States.OnPause)
		{
			AdConstants.shouldAdDisplay=true;
			for(int i=1;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnPauseAd();
			}
		}
		else if(AdConstants.currentState==AdConstants.States.OnPlaying)
		{
			AdConstants.shouldAdDisplay=true;
			for(int i=1;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnPlayingAd();
			}
		}
		else if(AdConstants.currentState==AdConstants.States.OnMainMenu)
		{
			AdConstants.shouldAdDisplay=true;
			// Only this loop starts at 0, which is the priority value OnMainMenuAd treats as
			// hiding the banner.
			for(int i=0;i<4;i++)
			{
				AdConstants.adPriorityNumber=i;
				OnMainMenuAd();
			}
		}
	}
	
	
	public void OnGameoverAd()
	{
		// An empty string turns the format off for this state; any other value must parse as an
		// integer or int.Parse throws. The empty check comes first, so int.Parse never sees an
		// empty entry.
		if(AdConstants.fOnGameoverBanner!=string.Empty && int.Parse(AdConstants.fOnGameoverBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			// A matching value of 0 hides the banner and any other value shows it. Showing a
			// banner leaves shouldAdDisplay set, so an interstitial with the same priority can
			// still follow.
			if(int.Parse(AdConstants.fOnGameoverBanner)==0)
			{
				// Each of these calls needs an object tagged UI that carries an AdController.
				// FindGameObjectWithTag returns null when no such object exists, and the call then
				// throws.
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		
		// Checks run in the order banner, cross promotion, video, static. When priority numbers
		// are equal, an earlier interstitial that actually shows blocks the later ones.
		if(AdConstants.fOnGameoverCrossPromotion!=string.Empty && int.Parse(AdConstants.fOnGameoverCrossPromotion)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}
		
		if(AdConstants.fOnGameoverInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnGameoverInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnGameoverInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnGameoverInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	
	/// <summary>
	/// Follows the same pattern as OnGameoverAd, reading the fOnPlaying entries.
	/// </summary>
	public void OnPlayingAd()
	{
		if(AdConstants.fOnPlayingBanner!=string.Empty && int.Parse(AdConstants.fOnPlayingBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if(int.Parse(AdConstants.fOnPlayingBanner)==0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		
		if(AdConstants.fOnPlayingCrossPromotion!=string.Empty && int.Parse(AdConstants.fOnPlayingCrossPromotion)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}
		
		if(AdConstants.fOnPlayingInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnPlayingInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnPlayingInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnPlayingInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	public void OnMainMenuAd()
	{
		if(AdConstants.fOnMainMenuBanner!=string.Empty && int.Parse(AdConstants.fOnMainMenuBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if(int.Parse(AdConstants.fOnMainMenuBanner)==0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		
		if(AdConstants.fOnMainMenuCrossPromotion!=string.Empty && int.Parse(AdConstants.fOnMainMenuCrossPromotion)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}
		
		if(AdConstants.fOnMainMenuInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnMainMenuInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnMainMenuInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnMainMenuInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	
	/// <summary>
	/// Unlike the other state methods this one has no cross-promotion entry, only the banner and
	/// the two interstitials.
	/// </summary>
	public void OnBecomeActiveAd()
	{
		if(AdConstants.fOnBecomeActiveBanner!=string.Empty && int.Parse(AdConstants.fOnBecomeActiveBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if(int.Parse(AdConstants.fOnBecomeActiveBanner)==0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		if(AdConstants.fOnBecomeActiveInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnBecomeActiveInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnBecomeActiveInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnBecomeActiveInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	
	public void OnPauseAd()
	{
		if(AdConstants.fOnPauseBanner!=string.Empty && int.Parse(AdConstants.fOnPauseBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if(int.Parse(AdConstants.fOnPauseBanner)==0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		
		if(AdConstants.fOnPauseCrossPromotion!=string.Empty && int.Parse(AdConstants.fOnPauseCrossPromotion)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}
		
		if(AdConstants.fOnPauseInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnPauseInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnPauseInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnPauseInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	public void OnHalfSummaryMenuAd()
	{
		if(AdConstants.fOnHalfSummaryMenuBanner!=string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuBanner)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if(int.Parse(AdConstants.fOnHalfSummaryMenuBanner)==0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		
		if(AdConstants.fOnHalfSummaryMenuCrossPromotion!=string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuCrossPromotion)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}
		
		if(AdConstants.fOnHalfSummaryMenuInterstitalVideo!=string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuInterstitalVideo)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}
		
		if(AdConstants.fOnHalfSummaryMenuInterstitalStatic!=string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuInterstitalStatic)== AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}
	
	/// <summary>
	/// Goes straight to AdController.ShowMoreGames, whose action comes from moreGamesPreferenceItem
	/// rather than from a priority entry.
	/// </summary>
	public void MoreGames()
	{
		GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowMoreGames();
	}

}
