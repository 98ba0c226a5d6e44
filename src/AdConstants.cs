/// <summary>
/// The ad settings and state that AdManager and AdController read and write. Each fOn setting
/// holds the priority (1 to 3, main menu from 0) at which its ad type shows in that state; an
/// empty string skips the type, and a banner set to 0 is hidden.
/// </summary>
public static class AdConstants {
	public enum States
	{
		OnMainMenu,
		OnPlaying,
		OnPause,
		OnGameOver,
		OnMoreGames,
		OnBecomeActive,
		OnHalfSummaryMenu
	}

	public static States currentState=States.OnMainMenu;

	public static bool shouldAdDisplay=true;
	public static int adPriorityNumber;
	public static float timeToDelayAds=30;
	// As if the last ad had shown timeToDelayAds ago, so the first ad is not held back.
	public static float timeWhenLastAdShowed=-timeToDelayAds;

	// The switch for ads as a whole; more games runs either way.
	public static bool displayAds=true;

	public static bool shoudDisplayAds()
	{
		return displayAds;
	}

	public static string fOnGameoverBanner="1";
	public static string fOnGameoverCrossPromotion="";
	public static string fOnGameoverInterstitalVideo="2";
	public static string fOnGameoverInterstitalStatic="3";

	public static string fOnPlayingBanner="1";
	public static string fOnPlayingCrossPromotion="";
	public static string fOnPlayingInterstitalVideo="";
	public static string fOnPlayingInterstitalStatic="";

	public static string fOnMainMenuBanner="0";
	public static string fOnMainMenuCrossPromotion="";
	public static string fOnMainMenuInterstitalVideo="";
	public static string fOnMainMenuInterstitalStatic="1";

	public static string fOnBecomeActiveBanner="1";
	public static string fOnBecomeActiveInterstitalVideo="";
	public static string fOnBecomeActiveInterstitalStatic="2";

	public static string fOnPauseBanner="1";
	public static string fOnPauseCrossPromotion="";
	public static string fOnPauseInterstitalVideo="";
	public static string fOnPauseInterstitalStatic="2";

	public static string fOnHalfSummaryMenuBanner="1";
	public static string fOnHalfSummaryMenuCrossPromotion="2";
	public static string fOnHalfSummaryMenuInterstitalVideo="";
	public static string fOnHalfSummaryMenuInterstitalStatic="3";

	// 1 developer link, 2 promoted game link, 3 more games menu, 4 video interstitial,
	// 5 ad network cross promo.
	public static int crossPromotionPreferenceItem=5;
	public static int moreGamesPreferenceItem=1;
	public static string developerAccountLink="https://play.google.com/store/apps/developer?id=YourStudio";
	public static string promotedGameLink="https://play.google.com/store/apps/details?id=com.yourstudio.othergame";

	public static string interstitalUnitId="interstitial-static-unit";
	public static string interstitalVideoUnitId="interstitial-video-unit";
	public static string crossPromoUnitId="cross-promo-unit";
	public static string rewardedVideoUnitId="rewarded-video-unit";
	public static string bannerUnitId="banner-unit";
}
