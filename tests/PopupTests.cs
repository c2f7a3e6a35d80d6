/*
 * Checks XP, levels and the HUD labels, then the popups: level up, player and farm info, pause,
 * coin check, buy coin and banners. Pm reads the player manager singleton that holds XP, level and
 * coins. Some tests seed PlayerPrefs before the menu tap; others play stage 1. Output sent to URLs
 * is checked through the console text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// XP, levels and the HUD; the popups.
public class PopupTests
{
	static PlayerManager Pm { get { return PlayerManager.instance; } }

	[Fact]
	public void LevelUp_DungXpReachingTheThresholdOpensThePopupAndPaysTheReward()
	{
		Player p = Game.Start();
		// At 390 XP the player is level 2, and one dung's 10 XP reaches 400, the level 3
		// threshold.
		PlayerPrefs.SetInt("PlayerXP", 390);
		p.Do("tap", "click 01_Stage1", "wait 10.5");
		Assert.Equal(2, Pm.m_nLevel);
		int coins = Pm.GetPoint();
		p.Do("mousedown DungItem");
		Assert.Equal(400, Pm.GetXP());
		Assert.Equal(3, Pm.m_nLevel);
		Assert.Equal("3", Game.Text("LevelUpLevel"));
		Assert.Equal("100", Game.Text("LevelUpCoin"));
		Assert.Equal(coins + 100, Pm.GetPoint());
		Assert.Equal("3", Game.Text("LevelLabel"));
		Assert.Equal((coins + 100).ToString(), Game.Text("CoinLabel"));
		// Pressing Get closes the popup without paying the 100 coins again, and level 3 starts at
		// 0 of its 600 cost.
		p.Do("click LevelUpGetButton", "click PlayerInfoButton");
		Assert.Null(Game.Find("PopupLevelUpBG(Clone)"));
		Assert.Equal(coins + 100, Pm.GetPoint());
		Assert.Equal("3", Game.Text("PlayerInfoLevel"));
		Assert.Equal("0/600", Game.Text("PlayerInfoExp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Level_ThresholdsAreCumulativeAndLoadingPaysNoRewardAndCoinsShowCapped()
	{
		Player p = Game.Start();
		// Thresholds are cumulative: level 2 starts at 100 and costs 300, so 399 XP shows 299/300.
		PlayerPrefs.SetInt("PlayerXP", 399);
		PlayerPrefs.SetInt("PlayerPoint", 1000000);
		p.Do("tap", "click PlayerInfoButton");
		Assert.Equal(2, Pm.m_nLevel);
		Assert.Equal("2", Game.Text("PlayerInfoLevel"));
		Assert.Equal("299/300", Game.Text("PlayerInfoExp"));
		// The label caps at 999999 while the stored coins stay 1000000, and loading the stage
		// opens no level-up popup.
		Assert.Equal("999999", Game.Text("CoinLabel"));
		p.Do("click CloseButton", "click 01_Stage1", "wait 0.5");
		Assert.Null(Game.Find("PopupLevelUpBG(Clone)"));
		Assert.Equal(1000000, Pm.GetPoint());
		Assert.Equal("2", Game.Text("LevelLabel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Level_PastTheLastThresholdThePlayerInfoShowsTheLastCost()
	{
		Player p = Game.Start();
		p.Do("tap");
		int[] costs = Pm.m_nPlayerXPInfo;
		// SetXP adds the given amount, so the total becomes the sum of all costs plus 50. The
		// level is then the cost count, showing 50 over the last cost.
		Pm.SetXP(costs.Sum() + 50 - Pm.GetXP());
		p.Do("click PlayerInfoButton");
		Assert.Equal(costs.Length.ToString(), Game.Text("PlayerInfoLevel"));
		Assert.Equal("50/" + costs[costs.Length - 1], Game.Text("PlayerInfoExp"));
	}

	[Fact]
	public void Popups_OneAtATimeAndTheCloseButtonClosesIt()
	{
		Player p = Game.Stage1();
		p.Do("click FarmInfoButton");
		Assert.Equal("DUCK FARM", Game.Text("FarmInfoTitle"));
		Assert.Equal("3", Game.Text("FarmInfoCount"));
		Assert.Equal("10", Game.Text("FarmInfoMax"));
		// Opening one info popup closes the other, so only one is open at a time.
		p.Do("click PlayerInfoButton");
		Assert.Null(Game.Find("PopupFarmInfoBG(Clone)"));
		Assert.NotNull(Game.Find("PopupPlayerInfoBG(Clone)"));
		p.Do("click CloseButton");
		Assert.Null(Game.Find("PopupPlayerInfoBG(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Pause_StopsTimeUntilPlayResumes()
	{
		Player p = Game.Stage1();
		int coins = Pm.GetPoint();
		// 12 paused seconds earn nothing, but after resuming, 10 s raise the coins.
		p.Do("click PauseButton", "wait 12");
		Assert.NotNull(Game.Find("PopupPausedBG(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(coins, Pm.GetPoint());
		p.Do("click PausedPlayButton");
		Assert.Null(Game.Find("PopupPausedBG(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		p.Do("wait 10");
		Assert.True(Pm.GetPoint() > coins);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CoinCheck_YesOpensTheBuyCoinTypesWhoseAdTypeAsksForAnAd()
	{
		Player p = Game.Start();
		// No closes the check without opening the buy list, and Yes replaces the check with the
		// buy list.
		p.Do("tap", "click BuyCoinButton", "click CoinCheckNoButton");
		Assert.Null(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Null(Game.Find("PopupBuyCoinSelectBG(Clone)"));
		p.Do("click BuyCoinButton", "click CoinCheckYesButton");
		Assert.Null(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Equal("1000", Game.Text("BuyCoin1Coin"));
		Assert.Equal("FREE AD", Game.Text("BuyCoin5Cash"));
		int ads = AdService.Requests;
		// The FREE AD entry sends one ad request and closes the list.
		p.Do("click BuyCoinType5");
		Assert.Equal(ads + 1, AdService.Requests);
		Assert.Null(Game.Find("PopupBuyCoinSelectBG(Clone)"));
	}

	[Fact]
	public void Banners_EachLinkOpensTheAndroidUrlOfADistinctBanner()
	{
		Player p = Game.Start();
		p.Do("tap", "click BannersButton");
		PopupBannersMoreGame popup = Game.Find("PopupBannersMoreGamesBG(Clone)").GetComponent<PopupBannersMoreGame>();
		string[] urls = popup.m_pLink.Select(l => l.m_sAndroidURL).ToArray();
		Assert.Equal(3, urls.Distinct().Count());
		// Every link's URL comes from a banner other than index 2, and link 0 shows its banner's
		// texture.
		Assert.All(urls, u => Assert.Contains(u, popup.m_pBanner.Where((b, i) => i != 2).Select(b => b.m_sAndroidURL)));
		Assert.Same(popup.m_pBanner.First(b => b.m_sAndroidURL == urls[0]).m_tImage, popup.m_pLink[0].m_uiImage.mainTexture);

		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			p.Do("click MoreGameLink1");
			// The default platform opens the Android URL; after switching to iPhone, link 2 opens
			// its iOS URL.
			Engine.Platform = RuntimePlatform.IPhonePlayer;
			p.Do("click MoreGameLink2");
		}
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL: " + urls[0], printed.ToString());
		Assert.Contains("OpenURL: " + popup.m_pLink[1].m_sIOSURL, printed.ToString());
	}
}
