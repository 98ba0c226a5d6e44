// A plain stand-in for the Google Mobile Ads plug-in; the ad network is not rebuilt here. An ad
// with a unit id loads at once, an empty unit id has no fill, an interstitial is used once, and
// each ad shown is one line on standard output, as is each interstitial and banner loaded.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	// What the interstitial and the rewarded video share: loading by unit id, and closing.
	public class FullScreenAd
	{
		bool loaded;
		public event EventHandler OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler OnAdClosed;

		protected void Load(string unitId)
		{
			loaded=unitId!=string.Empty;
			if(loaded)
				OnAdLoaded?.Invoke(this,EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke(this,new AdFailedToLoadEventArgs());
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		protected void Close()
		{
			loaded=false;
			OnAdClosed?.Invoke(this,EventArgs.Empty);
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		readonly string unitId;
		bool shown;

		public InterstitialAd(string unitId)
		{
			this.unitId=unitId;
		}

		public void LoadAd(AdRequest request)
		{
			if(shown)
				return;
			Load(unitId);
			if(IsLoaded())
				Console.WriteLine("Interstitial loaded: "+unitId);
		}

		public void Show()
		{
			Console.WriteLine("Interstitial shown: "+unitId);
			shown=true;
			Close();
		}
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static readonly RewardBasedVideoAd Instance=new RewardBasedVideoAd();
		public event EventHandler OnAdOpening;
		public event EventHandler OnAdStarted;
		public event EventHandler OnAdRewarded;
		public event EventHandler OnAdLeavingApplication;

		public void LoadAd(AdRequest request, string unitId)
		{
			Load(unitId);
		}

		// Plays the video to its end.
		public void Show()
		{
			OnAdOpening?.Invoke(this,EventArgs.Empty);
			OnAdStarted?.Invoke(this,EventArgs.Empty);
			OnAdRewarded?.Invoke(this,EventArgs.Empty);
			Close();
		}
	}

	public class BannerView
	{
		readonly string unitId;

		public BannerView(string unitId, AdSize size, AdPosition position)
		{
			this.unitId=unitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Banner loaded: "+unitId);
		}

		public void Show()
		{
			Console.WriteLine("Banner shown: "+unitId);
		}

		public void Hide()
		{
			Console.WriteLine("Banner hidden: "+unitId);
		}
	}
}
