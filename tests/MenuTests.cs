/*
 * Covers the path from the cover scene to the menu, sign-in state, the stage buttons and buying
 * stages, and the sound options. Game.Start opens the cover scene and "tap" moves on to the menu.
 * PlayerPrefs set before that tap decide the player's level, coins and opened stages as the menu
 * builds. Results are read from button components, label text, PlayerPrefs and the sound objects'
 * active state.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

// Cover, sign-in, menu stage buttons, buying a stage, options.
public class MenuTests
{
	static StageButton Stage(string name)
	{
		return Game.Find(name).GetComponent<StageButton>();
	}

	[Fact]
	public void Cover_TapOpensTheMenuOnceAndLogsTheScreenOnce()
	{
		Player p = Game.Start();
		// Only screens logged after this count are compared, so screens from earlier starts don't
		// matter.
		int logged = GoogleAnalytics.instance.Screens.Count;
		p.Do("wait 1");
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		// A tap goes to the menu, and the 8-second automatic move that would follow must not log
		// MenuPage a second time.
		p.Do("tap", "wait 9");
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Assert.Equal(new[] { "MenuPage" }, GoogleAnalytics.instance.Screens.GetRange(logged, GoogleAnalytics.instance.Screens.Count - logged));
	}

	[Fact]
	public void Cover_GoesToTheMenuAfterEightSeconds()
	{
		Player p = Game.Start();
		// Without input, the cover stays until between 7.9 and 8.1 s, then the menu loads and logs
		// MenuPage.
		p.Do("wait 7.9");
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		p.Do("wait 0.2");
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Assert.Equal("MenuPage", GoogleAnalytics.instance.Screens[GoogleAnalytics.instance.Screens.Count - 1]);
	}

	[Fact]
	public void SignIn_WithNoAccountIsRefusedAndLogoutIsHarmless()
	{
		Player p = Game.Start();
		p.Do("wait 0.1");
		GPGSMng g = GPGSMng.instance;
		// With no test account, sign-in fails, name and image are null, and logging out while
		// signed out raises no error.
		Assert.False(g.bLogin);
		Assert.Null(g.GetNameGPGS());
		Assert.Null(g.GetImageGPGS());
		g.LogoutGPGS();
		Assert.False(g.bLogin);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SignIn_WithAnAccountGivesNameAndImageUntilLogout()
	{
		// Setting an account name makes sign-in succeed here; the finally block clears it and
		// signs out so later tests start signed out.
		PlayGamesPlatform.TestAccountName = "Farmer";
		try
		{
			Player p = Game.Start();
			p.Do("wait 0.1");
			GPGSMng g = GPGSMng.instance;
			Assert.True(g.bLogin);
			Assert.Equal("Farmer", g.GetNameGPGS());
			Assert.NotNull(g.GetImageGPGS());
			g.LogoutGPGS();
			Assert.False(g.bLogin);
			Assert.Null(g.GetNameGPGS());
			Assert.Empty(Engine.Errors);
		}
		finally
		{
			PlayGamesPlatform.TestAccountName = null;
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	[Fact]
	public void StageButtons_AreLockedAtLevelOneAndStage1OpensTheDuckFarm()
	{
		Player p = Game.Start();
		p.Do("tap");
		// At level 1 stage 2 shows a lock and its required level, and its coin icon stays hidden.
		Assert.Equal("lock_001", Game.Find("Stage2State").GetComponent<UISprite>().spriteName);
		Assert.Equal("Reach Level 7", Game.Text("Stage2Text"));
		Assert.Equal("Reach Level 11", Game.Text("Stage3Text"));
		Assert.False(Stage("02_Stage2").m_uspCoinIcon.gameObject.activeSelf);
		// Clicking locked stages opens no purchase popup and stays on the menu.
		p.Do("click 02_Stage2", "click 04_Stage4");
		Assert.Null(Game.Find("PopupStageOpenBG(Clone)"));
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		p.Do("click 01_Stage1", "wait 0.5");
		Assert.Equal("PlayStage1", Application.loadedLevelName);
		Assert.Equal(3, AnimalManager.instance.GetAnimalData().Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageButtons_ShowThePriceFromLevel7AndTheSavedCountOnceBought()
	{
		Player p = Game.Start();
		// 5700 XP is exactly level 7, which unlocks stage 2's price but not stage 3's.
		PlayerPrefs.SetInt("PlayerXP", 5700);	// exactly level 7
		PlayerPrefs.SetInt("StageOpen3", 1);
		PlayerPrefs.SetInt("STAGELEVEL3AnimalCount", 4);
		p.Do("tap");
		Assert.Equal(7, PlayerManager.instance.m_nLevel);
		StageButton s2 = Stage("02_Stage2"), s3 = Stage("04_Stage4");
		Assert.Equal("no_001", s2.m_uspStageStage.spriteName);
		Assert.Equal("2000", s2.m_StageText.text);
		Assert.True(s2.m_uspCoinIcon.gameObject.activeSelf);
		// A bought stage hides its lock and coin icon and shows its saved animal count, here 4;
		// the 04_Stage4 button loads PlayStage3.
		Assert.False(s3.m_uspStageStage.gameObject.activeSelf);
		Assert.False(s3.m_uspCoinIcon.gameObject.activeSelf);
		Assert.Equal("4", s3.m_StageText.text);
		p.Do("click 04_Stage4", "wait 0.5");
		Assert.Equal("PlayStage3", Application.loadedLevelName);
	}

	[Fact]
	public void StageOpen_BuysStage2For2000CoinsAndTheButtonShowsItOpen()
	{
		Player p = Game.Start();
		PlayerPrefs.SetInt("PlayerXP", 5700);
		PlayerPrefs.SetInt("PlayerPoint", 2500);
		p.Do("tap", "click 02_Stage2");
		Assert.Equal("GOOSE", Game.Text("StageOpenTitle"));
		Assert.Equal("2000", Game.Text("StageOpenPrice"));
		// 2500 minus 2000 leaves 500, in memory and in PlayerPrefs.
		p.Do("click StageOpenButton");
		Assert.Equal(1, PlayerPrefs.GetInt("StageOpen2"));
		Assert.Equal(500, PlayerManager.instance.GetPoint());
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerPoint"));
		Assert.False(Stage("02_Stage2").m_uspStageStage.gameObject.activeSelf);
		Assert.Equal("1", Game.Text("Stage2Text"));
		Assert.Null(Game.Find("PopupStageOpenBG(Clone)"));
		p.Do("click 02_Stage2", "wait 0.5");
		Assert.Equal("PlayStage2", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageOpen_Stage3AtExactlyItsPriceThenTooFewCoinsForStage2GivesTheCoinCheck()
	{
		Player p = Game.Start();
		PlayerPrefs.SetInt("PlayerXP", 25700);	// exactly level 11
		PlayerPrefs.SetInt("PlayerPoint", 5000);
		p.Do("tap", "click 04_Stage4");
		Assert.Equal("OSTRICH", Game.Text("StageOpenTitle"));
		Assert.Equal("5000", Game.Text("StageOpenPrice"));
		// Exactly 5000 coins buys stage 3 and leaves 0.
		p.Do("click StageOpenButton");
		Assert.Equal(1, PlayerPrefs.GetInt("StageOpen3"));
		Assert.Equal(0, PlayerManager.instance.GetPoint());
		Assert.False(Stage("04_Stage4").m_uspStageStage.gameObject.activeSelf);

		// With 0 coins, stage 2's buy button swaps its popup for the coin check and opens nothing.
		p.Do("click 02_Stage2", "click StageOpenButton");
		Assert.NotNull(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Null(Game.Find("PopupStageOpenBG(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("StageOpen2"));
		Assert.True(Stage("02_Stage2").m_uspStageStage.gameObject.activeSelf);
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
	}

	[Fact]
	public void Options_SwitchesAreSavedAndSilenceTheirSounds()
	{
		Player p = Game.Start();
		// The animal switch also silences the automatic and attack sounds, and the effect switch
		// silences the effect source.
		p.Do("tap", "click OptionButton", "click OptionBGMOff", "click OptionEffectOff", "click OptionAnimalOff");
		Soundmanager s = Soundmanager.instance;
		Assert.Equal(0, PlayerPrefs.GetInt("OptionBGMSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("OptionEffectSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("OptionAnimalSound"));
		Assert.False(s.m_pBGMSound.gameObject.activeSelf);
		Assert.False(s.m_pEffectSound.gameObject.activeSelf);
		Assert.False(s.m_pAnimalClickSound.gameObject.activeSelf);
		Assert.False(s.m_pAnimalAutoSound.gameObject.activeSelf);
		Assert.False(s.m_pAttackSound.gameObject.activeSelf);
		Assert.Equal("bttn_off_blue_001", Game.Find("OptionBGMOff").GetComponent<UIButton>().normalSprite);
		// With effects off, closing plays no click; after effects are turned back on, the close
		// click plays once.
		int clicks = s.m_pEffectSound.PlayCount;
		p.Do("click CloseButton");
		Assert.Equal(clicks, s.m_pEffectSound.PlayCount);

		p.Do("click OptionButton", "click OptionEffectOn", "click CloseButton");
		Assert.Equal(1, PlayerPrefs.GetInt("OptionEffectSound"));
		Assert.Equal(clicks + 1, s.m_pEffectSound.PlayCount);
	}

	[Fact]
	public void Options_SavedSwitchesApplyAfterARestart()
	{
		Player p = Game.Start();
		p.Do("tap", "click OptionButton", "click OptionBGMOff", "click OptionAnimalOff");
		// Resetting the engine and loading the cover again reads the saved switches: BGM never
		// plays and the animal sounds stay off.
		Engine.Reset();
		Engine.LoadLevelNow(Scenes.First);
		p.Do("wait 0.1");
		Soundmanager s = Soundmanager.instance;
		Assert.False(s.m_pBGMSound.gameObject.activeSelf);
		Assert.Equal(0, s.m_pBGMSound.PlayCount);
		Assert.False(s.m_pAnimalAutoSound.gameObject.activeSelf);
		Assert.False(s.m_pAttackSound.gameObject.activeSelf);
		Assert.True(s.m_pEffectSound.gameObject.activeSelf);
		p.Do("tap", "click OptionButton");
		Assert.Equal("bttn_off_blue_001", Game.Find("OptionBGMOff").GetComponent<UIButton>().normalSprite);
		Assert.Equal("bttn_on_blue_001", Game.Find("OptionEffectOn").GetComponent<UIButton>().normalSprite);
		Assert.Empty(Engine.Errors);
	}
}
