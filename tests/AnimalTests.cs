/*
 * Runs the stage-1 scene through a Player that takes scripted steps ("wait", "click", "mousedown",
 * "tap") and then checks the animals, coins and labels. Each test starts a fresh stage with
 * Game.Stage1. Some pass a callback that sets PlayerPrefs, and the stage starts from those saved
 * counts, upgrades and animals. The checks read singletons (AnimalManager, PlayerManager,
 * PlayScene, MainCameraControl) and scene objects found by name. Several end by asserting that
 * Engine.Errors is empty, which fails on anything the scripts sent to Debug.LogError or logged as
 * an exception.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using STATE = AnimalManager.ANIMALSTATE;

// The animal cycle, play-time coins with their effect, the animal info popup and selling.
public class AnimalTests
{
	/// <summary>
	/// Looks the animal up by its index in the manager's list, so the index shifts once an animal
	/// is sold.
	/// </summary>
	static AnimalInfo Animal(int i) { return AnimalManager.instance.GetAnimalData()[i]; }
	static int XP { get { return PlayerManager.instance.GetXP(); } }

	/// <summary>
	/// The sprite name of the animal's OnClick object, such as "balloon_feed_001", tells which
	/// request its balloon shows.
	/// </summary>
	static string Balloon(string animal)
	{
		return Player.Find(animal, "OnClick").GetComponent<UISprite>().spriteName;
	}

	/// <summary>
	/// Only active COINPLUS objects count, so with the coin effect off the result is empty even
	/// though coins are still paid.
	/// </summary>
	static string[] CoinLabels()
	{
		return Engine.SceneObjects.Where(g => g.name == "COINPLUS" && g.activeInHierarchy).Select(g => g.GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void Animal_AsksFeedLoveAndGrowthAndGrowsIntoTheNextModel()
	{
		Player p = Game.Stage1();
		((GameObject)Resources.Load("Animal/Stage1/Step2")).tag = "Stage1/Step2";	// marks the model's prefab
		AnimalInfo a = Animal(0);
		Assert.Equal(STATE.GROWING, a.m_eNowState);
		p.Do("wait 5");
		Assert.Equal(STATE.GROWINGPREY, a.m_eNowState);
		Assert.Equal("balloon_feed_001", Balloon("AnimalInfo0"));

		// The feed request costs one coin: with 100 coins before the click, 99 are left.
		int coins = Game.Coins;
		p.Do("click AnimalInfo0");
		Assert.Equal(STATE.GROWING, a.m_eNowState);
		Assert.Equal(coins - 1, Game.Coins);

		p.Do("wait 5.5");
		Assert.Equal(STATE.GROWINGLOVE, a.m_eNowState);
		p.Do("click AnimalInfo0");
		// The love request gives 5 XP. The growth request then adds 10 more, reaching the 15
		// checked below.
		Assert.Equal(5, XP);

		p.Do("wait 5.5");
		Assert.Equal(STATE.GROWINGGROWTH, a.m_eNowState);
		GameObject oldModel = a.m_goChild;
		Vector3 at = oldModel.transform.localPosition;
		p.Do("click AnimalInfo0");
		Assert.Equal(15, XP);
		Assert.Equal(AnimalManager.ANIMALSTEP.STEP2, a.m_eNowStep);
		Assert.Equal(STATE.GROWING, a.m_eNowState);
		// Relies on the stub's bool conversion, which gives false once the old model is destroyed.
		Assert.False(oldModel);
		Assert.Equal("TYPE1", a.m_goChild.name);
		Assert.Equal("Stage1/Step2", a.m_goChild.tag);
		Assert.Same(a.transform, a.m_goChild.transform.parent);
		// The new model takes the old model's local position under the same parent.
		Assert.Equal(at, a.m_goChild.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Animal_RequestWithoutCoinsShowsTheCoinCheckAndStays()
	{
		// Sets zero coins before the stage starts, so the feed request cannot be paid.
		Player p = Game.Stage1(() => PlayerPrefs.SetInt("PlayerPoint", 0));
		p.Do("wait 5", "click AnimalInfo0");
		Assert.NotNull(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Equal(STATE.GROWINGPREY, Animal(0).m_eNowState);
		Assert.Equal(0, Game.Coins);
	}

	[Fact]
	public void Animal_SickAnimalIsCuredForItsCureCoinsBackToItsRequest()
	{
		Player p = Game.Stage1();
		AnimalInfo a = Animal(0);
		p.Do("wait 38");	// the first intruder reaches it
		Assert.Equal(STATE.CURE, a.m_eNowState);
		Assert.Equal("balloon_care_001", Balloon("AnimalInfo0"));

		PlayerManager.instance.m_nPlayerPoint = 9;	// the cure costs 10
		p.Do("click AnimalInfo0");
		Assert.NotNull(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Equal(STATE.CURE, a.m_eNowState);

		PlayerManager.instance.m_nPlayerPoint = 100;
		p.Do("click AnimalInfo0");
		// The coins left are 100 minus the cure price read from the animal's data. This checks the
		// charge without fixing its amount in the test.
		Assert.Equal(100 - AnimalManager.instance.m_pAnimalData[0].m_nCure, Game.Coins);
		Assert.Equal(STATE.GROWINGPREY, a.m_eNowState);
	}

	[Fact]
	public void Animal_CuredWhileWaitingWithoutAnAnimatorAsksAgain()
	{
		Player p = Game.Stage1();
		AnimalInfo a = Animal(0);
		Assert.Equal(STATE.GROWING, a.m_eNowState);
		a.SetState(STATE.CURE);	// as an intruder does
		// Removes the model's Animator, so the cure is handled without one.
		UnityEngine.Object.DestroyImmediate(a.m_goChild.GetComponent<Animator>());
		p.Do("click AnimalInfo0");
		Assert.Equal(STATE.GROWING, a.m_eNowState);
		p.Do("wait 5.5");
		Assert.Equal(STATE.GROWINGPREY, a.m_eNowState);
	}

	[Fact]
	public void Animal_WalksRestartTheModelsOwnTweens()
	{
		Player p = Game.Stage1();
		p.Do("wait 60");
		GameObject[] models = AnimalManager.instance.GetAnimalData().Select(a => a.m_goChild).ToArray();
		// After a minute of walking, at least one model has a TweenPosition. No model carries more
		// than one TweenPosition or TweenRotation, so walks do not pile up tweens.
		Assert.Contains(models, m => m.GetComponent<TweenPosition>());
		Assert.All(models, m => Assert.True(m.GetComponents<TweenPosition>().Length <= 1 && m.GetComponents<TweenRotation>().Length <= 1));
	}

	[Fact]
	public void PlayTimeCoins_ArePaidWithLabelsThatTheButtonSwitchesOff()
	{
		Player p = Game.Stage1();
		int coins = Game.Coins;
		p.Do("wait 10");
		// Six coins in ten seconds, shown as three "+2" labels.
		Assert.Equal(coins + 6, Game.Coins);
		Assert.Equal(new[] { "+2", "+2", "+2" }, CoinLabels());

		p.Do("click CoinEffectButton");
		Assert.False(PlayScene.instance.m_pStageInfo.m_bCoinEffectCheck);
		Assert.Equal("bttn_arrangement_off_001", Game.Find("CoinEffectButton").GetComponent<UISprite>().spriteName);
		p.Do("wait 10");
		// Coins are still paid with the effect switched off; only the labels are gone.
		Assert.Equal(coins + 12, Game.Coins);
		Assert.Empty(CoinLabels());

		p.Do("click CoinEffectButton");
		Assert.True(PlayScene.instance.m_pStageInfo.m_bCoinEffectCheck);
		Assert.Equal("bttn_arrangement_on_001", Game.Find("CoinEffectButton").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void PlayTimeCoins_FollowTheCoinUpgradesAndStopInPlacementMode()
	{
		Player p = Game.Stage1(() =>
		{
			PlayerPrefs.SetInt("PlayStage1Upgrade1", 4);	// every 6 s
			PlayerPrefs.SetInt("PlayStage1Upgrade2", 4);	// x3
		});
		int coins = Game.Coins;
		p.Do("wait 6");
		// At 6 s the upgraded payout has added 18. After switching to placement mode, a 7 s wait
		// adds nothing.
		Assert.Equal(coins + 18, Game.Coins);
		p.Do("click RelocationModeButton", "wait 7");
		Assert.Equal(coins + 18, Game.Coins);
	}

	[Fact]
	public void AnimalInfo_FromPlacementModeShowsTheAnimalAndSellsIt()
	{
		Player p = Game.Stage1();
		p.Do("click RelocationModeButton", "click AnimalInfo1");
		Assert.NotNull(Game.Find("PopupAnimalInfoBG(Clone)"));
		Assert.Equal("DUCK", Game.Text("AnimalInfoTitle"));
		// The day label reads 0 of 7 days inside colour tags, and the sell price label reads 30.
		Assert.Equal("[ed4036]0[4c4d4f] / 7DAYS", Game.Text("AnimalInfoDay"));
		Assert.Equal("30", Game.Text("AnimalInfoCoin"));

		GameObject sold = Animal(1).gameObject;
		int coins = Game.Coins;
		p.Do("click AnimalSellButton");
		Assert.Equal(coins + 30, Game.Coins);
		// Selling takes the animal out of the manager's list (3 down to 2) and out of the scene,
		// and closes the popup.
		Assert.Equal(2, AnimalManager.instance.GetAnimalData().Count);
		Assert.DoesNotContain(AnimalManager.instance.GetAnimalData(), a => a.name == "AnimalInfo1");
		Assert.False(sold);
		Assert.Null(Game.Find("AnimalInfo1"));
		Assert.Null(Game.Find("PopupAnimalInfoBG(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimalInfo_FromTheAnimalPopupAfterADragSellsItAndModesStillSwitch()
	{
		Player p = Game.Stage1();
		// Drags the model in placement mode, taps it to open its popup, and opens the info from
		// there.
		p.Do("click RelocationModeButton", "mousedown TYPE1", "tap", "click AnimalInfoOpen");
		Assert.Null(Game.Find("AnimalPopupUIAnimalInfo0"));
		Assert.Equal("DUCK", Game.Text("AnimalInfoTitle"));
		p.Do("click AnimalSellButton", "click ArrangementXButton");
		Assert.Equal(2, AnimalManager.instance.GetAnimalData().Count);
		// Closing placement mode after the sale must still switch the camera back to CAMERA
		// control.
		Assert.Equal(MainCameraControl.CONTROLTYPE.CAMERA, MainCameraControl.instance.m_eControlType);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnimalInfo_GrownAnimalPastTheDayLimitSellsForATenthOfItsPrice()
	{
		// Saves one animal at STEP5, GROWING, created 10 days ago. The stage loads it already dead
		// (DIE).
		Player p = Game.Stage1(() =>
		{
			string key = "STAGELEVEL1AnimalInfo0";
			PlayerPrefs.SetInt("STAGELEVEL1FirstRun", 1);
			PlayerPrefs.SetInt("STAGELEVEL1AnimalCount", 1);
			PlayerPrefs.SetInt(key + StageInfoManager.SAVEANIMALINFO.NOWSTEP, (int)AnimalManager.ANIMALSTEP.STEP5);
			PlayerPrefs.SetInt(key + StageInfoManager.SAVEANIMALINFO.NOWSTATE, (int)STATE.GROWING);
			PlayerPrefs.SetString(key + StageInfoManager.SAVEANIMALINFO.CREATEDATE, DateTime.Now.AddDays(-10).ToString());
		});
		Assert.Equal(STATE.DIE, Animal(0).m_eNowState);
		p.Do("click RelocationModeButton", "click AnimalInfo0");
		Assert.Equal("[ed4036]7[4c4d4f] / 7DAYS", Game.Text("AnimalInfoDay"));
		// The 10-day-old animal sells for 10 instead of 30, and both ways of opening the info show
		// the same price.
		Assert.Equal("10", Game.Text("AnimalInfoCoin"));
		p.Do("click CloseButton", "mousedown TYPE1", "tap", "click AnimalInfoOpen");	// the animal popup's way
		Assert.Equal("10", Game.Text("AnimalInfoCoin"));
		int coins = Game.Coins;
		p.Do("click AnimalSellButton");
		Assert.Equal(coins + 10, Game.Coins);
		Assert.Empty(AnimalManager.instance.GetAnimalData());
	}
}
