/*
 * Checks how stage 1 and stage 2 build themselves from saved state: farm level, fences, animal
 * limit and camera; a herd seeded or saved in PlayerPrefs; and the shop list. SaveAnimal writes
 * one animal in the key layout the loader reads, so tests can set up a herd before the stage
 * starts. Other tests let the game save through the menu-back and escape paths, then re-enter and
 * compare. Each stage keeps its own upgrade level and herd, which the stage-switch tests rely on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The play scene from its upgrades, the herd saved and loaded, and the shop list.
public class HerdTests
{
	static string ActiveFences()
	{
		// Names of the active fences joined by spaces, so one string shows which fence set a farm
		// level turned on.
		return string.Join(" ", PlayScene.instance.m_goFence.Where(f => f.activeSelf).Select(f => f.name));
	}

	// The keys as the game writes them: NOWSTEP shares 0 with START, so its name is the enum's.
	static void SaveAnimal(int i, int step, int type, Vector3 pos, DateTime created)
	{
		// The key is the stage prefix, the animal index and the enum member's name, as in
		// STAGELEVEL1AnimalInfo0POSX; the date is stored as text.
		string key = "STAGELEVEL1AnimalInfo" + i;
		PlayerPrefs.SetInt(key + StageInfoManager.SAVEANIMALINFO.NOWSTEP, step);
		PlayerPrefs.SetInt(key + StageInfoManager.SAVEANIMALINFO.NOWTYPE, type);
		PlayerPrefs.SetInt(key + StageInfoManager.SAVEANIMALINFO.NOWSTATE, (int)AnimalManager.ANIMALSTATE.GROWING);
		PlayerPrefs.SetFloat(key + StageInfoManager.SAVEANIMALINFO.POSX, pos.x);
		PlayerPrefs.SetFloat(key + StageInfoManager.SAVEANIMALINFO.POSZ, pos.z);
		PlayerPrefs.SetFloat(key + StageInfoManager.SAVEANIMALINFO.ROTY, 90f);
		PlayerPrefs.SetString(key + StageInfoManager.SAVEANIMALINFO.CREATEDATE, created.ToString());
	}

	[Fact]
	public void PlayScene_FarmLevel3SetsTheSecondFenceLimitAndCamera()
	{
		// Farm level 3 shows Fence2, sets the limit to 25 and takes the camera start position and
		// distance from farm info entry 3.
		Game.Stage1(() => PlayerPrefs.SetInt("PlayStage1Upgrade0", 3));
		UpgradeManager um = UpgradeManager.instance;
		Assert.Equal("Fence2", ActiveFences());
		Assert.Equal(25, AnimalManager.instance.m_nLimitCount);
		Assert.Equal("3/25", Game.Text("AnimalCount"));
		SmoothFollow cam = PlayScene.instance.m_pCamera;
		Assert.Equal(um.m_pFarmInfo[3].m_vStartPos, cam.target.localPosition);
		Assert.Equal(um.m_pFarmInfo[3].m_fWantedDistance, cam.wantedDistance);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayScene_UpgradeLevelsAreKeptPerStage()
	{
		Player p = Game.Stage1(() =>
		{
			PlayerPrefs.SetInt("PlayStage1Upgrade0", 8);
			PlayerPrefs.SetInt("StageOpen2", 1);
		});
		Assert.Equal("Fence4", ActiveFences());
		Assert.Equal(80, AnimalManager.instance.m_nLimitCount);
		// Stage 2 ignores stage 1's level 8 and starts at the level-0 fence, limit and camera
		// distance.
		p.Do("click MenuBackButton", "click 02_Stage2", "wait 0.5");
		Assert.Equal("PlayStage2", Application.loadedLevelName);
		Assert.Equal("Fence1", ActiveFences());
		Assert.Equal(10, AnimalManager.instance.m_nLimitCount);
		Assert.Equal(UpgradeManager.instance.m_pFarmInfo[0].m_fWantedDistance, PlayScene.instance.m_pCamera.wantedDistance);
	}

	[Fact]
	public void Herd_FirstRunGivesTheDefaultAnimals()
	{
		Game.Stage1();
		AnimalManager am = AnimalManager.instance;
		// The first run creates m_nCreateCount animals, all TYPE1 STEP1 and alive.
		Assert.Equal(am.m_nCreateCount, am.GetAnimalData().Count);
		Assert.All(am.GetAnimalData(), a =>
		{
			Assert.Equal(AnimalManager.ANIMALTYPE.TYPE1, a.m_eNowType);
			Assert.Equal(AnimalManager.ANIMALSTEP.STEP1, a.m_eNowStep);
			Assert.NotEqual(AnimalManager.ANIMALSTATE.DIE, a.m_eNowState);
		});
		Assert.True(PlayScene.instance.m_bInitLoadCheck);
	}

	[Fact]
	public void Herd_SavedHerdLoadsAndAnimalsPastTheDayLimitAreDead()
	{
		Player p = Game.Stage1(() =>
		{
			PlayerPrefs.SetInt("STAGELEVEL1FirstRun", 1);
			PlayerPrefs.SetInt("STAGELEVEL1AnimalCount", 3);
			// Saved step and type are zero-based: step 2 loads as STEP3 and type 1 as TYPE2, so
			// step 4 becomes STEP5.
			SaveAnimal(0, 2, 1, new Vector3(-2f, 0f, 16f), DateTime.Now);
			// Ages of 7 and 8 days place the death limit between them: the 7-day animal lives and
			// the 8-day one is DIE.
			SaveAnimal(1, 0, 0, new Vector3(0f, 0f, 18f), DateTime.Now.AddDays(-7));
			SaveAnimal(2, 4, 2, new Vector3(1f, 0f, 20f), DateTime.Now.AddDays(-8));
			PlayerPrefs.SetInt("StageOpen2", 1);
		});
		var herd = AnimalManager.instance.GetAnimalData();
		Assert.Equal(3, herd.Count);
		Assert.Equal(AnimalManager.ANIMALSTEP.STEP3, herd[0].m_eNowStep);
		Assert.Equal(AnimalManager.ANIMALTYPE.TYPE2, herd[0].m_eNowType);
		Assert.Equal("TYPE2", herd[0].m_goChild.name);
		Assert.Equal(new Vector3(-2f, 0f, 16f), herd[0].m_goChild.transform.localPosition);
		Assert.Equal(90f, herd[0].m_goChild.transform.localEulerAngles.y, 3);
		Assert.NotEqual(AnimalManager.ANIMALSTATE.DIE, herd[1].m_eNowState);
		Assert.Equal(AnimalManager.ANIMALSTATE.DIE, herd[2].m_eNowState);
		Assert.Equal(AnimalManager.ANIMALSTEP.STEP5, herd[2].m_eNowStep);
		Assert.Empty(Engine.Errors);

		// Stage 2 has no saved herd, so it gets the three default STEP1 animals, and stage 1's
		// herd is not carried over.
		p.Do("click MenuBackButton", "click 02_Stage2", "wait 0.5");
		herd = AnimalManager.instance.GetAnimalData();
		Assert.Equal(3, herd.Count);
		Assert.All(herd, a => Assert.Equal(AnimalManager.ANIMALSTEP.STEP1, a.m_eNowStep));
	}

	[Fact]
	public void Herd_IntrudersDoNotMakeADeadAnimalSick()
	{
		Player p = Game.Stage1(() =>
		{
			PlayerPrefs.SetInt("STAGELEVEL1FirstRun", 1);
			PlayerPrefs.SetInt("STAGELEVEL1AnimalCount", 1);
			// A single 9-day-old animal is already DIE; intruders arrive by 40 s and still leave
			// it DIE instead of sick.
			SaveAnimal(0, 0, 0, new Vector3(0f, 0f, 18f), DateTime.Now.AddDays(-9));
		});
		p.Do("wait 40");
		Assert.NotEmpty(AttackManager.instance.m_lpAttack);
		Assert.Equal(AnimalManager.ANIMALSTATE.DIE, AnimalManager.instance.GetAnimalData()[0].m_eNowState);
	}

	[Fact]
	public void MenuBack_SavesTheHerdAndReenteringGivesTheSameHerd()
	{
		Player p = Game.Stage1();
		var before = AnimalManager.instance.GetAnimalData().Select(a => a.m_goChild.transform.localPosition).ToList();
		// Leaving through the menu saves the count and each position, and re-entering puts the
		// animals back where they were.
		p.Do("click MenuBackButton");
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("STAGELEVEL1AnimalCount"));
		Assert.Equal(before[2].x, PlayerPrefs.GetFloat("STAGELEVEL1AnimalInfo2POSX"));
		Assert.Equal(before[2].z, PlayerPrefs.GetFloat("STAGELEVEL1AnimalInfo2POSZ"));
		p.Do("click 01_Stage1", "wait 0.5");
		var after = AnimalManager.instance.GetAnimalData().Select(a => a.m_goChild.transform.localPosition).ToList();
		Assert.Equal(before, after);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuBack_CoinsSpentInTheMenuSaveNoHerdOverAStage()
	{
		Player p = Game.Stage1(() =>
		{
			PlayerPrefs.SetInt("PlayerXP", 5700);
			PlayerPrefs.SetInt("PlayerPoint", 2500);
		});
		// The stage is bought in the menu with 2500 coins at level 7, and both stages still load
		// three animals.
		p.Do("click MenuBackButton", "click 02_Stage2", "click StageOpenButton", "click 02_Stage2", "wait 0.5");
		Assert.Equal(3, AnimalManager.instance.GetAnimalData().Count);
		p.Do("click MenuBackButton", "click 01_Stage1", "wait 0.5");
		Assert.Equal(3, AnimalManager.instance.GetAnimalData().Count);
	}

	[Fact]
	public void Escape_PausesThenASecondEscapeQuitsAndTheHerdIsSaved()
	{
		Player p = Game.Stage1();
		// Nothing is saved before the first escape. The first escape pauses and stops time; the
		// second requests quit and saves the herd and the first-run flag.
		Assert.False(PlayerPrefs.HasKey("STAGELEVEL1AnimalCount"));
		p.Do("key escape");
		Assert.NotNull(Game.Find("PopupPausedBG(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Engine.QuitRequested);
		p.Do("key escape");
		Assert.True(Engine.QuitRequested);
		Assert.Equal(3, PlayerPrefs.GetInt("STAGELEVEL1AnimalCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("STAGELEVEL1FirstRun"));
	}

	[Fact]
	public void ShopList_OneEntryPerTypeRebuiltOnEachOpening()
	{
		// Opening, closing and reopening the shop must rebuild the grid rather than append to it,
		// so five entries remain.
		Player p = Game.Stage1(() => PlayerPrefs.SetInt("PlayerXP", 100));	// level 2
		p.Do("click ShopButton", "click ShopXButton", "click ShopButton", "wait 0.1");
		Transform grid = PlayScene.instance.m_pShop.m_goGrid.transform;
		Assert.Equal(5, grid.childCount);
		Assert.Equal("100", Game.Text("ShopTYPE1/ShopPrice"));
		Assert.Equal("3", Game.Text("ShopTYPE1/ShopCount"));
		Assert.Equal("0", Game.Text("ShopTYPE2/ShopCount"));
		Assert.Equal("icon_duck_002_able", Game.Find("ShopTYPE2/ShopAnimalIcon").GetComponent<UISprite>().spriteName);
		UILabel locked = Game.Find("ShopTYPE3/ShopPrice").GetComponent<UILabel>();
		// A type above the player's level shows its required level in red with no count; TYPE5
		// shows no price and the unable panel.
		Assert.Equal("REACH LEVEL 4", locked.text);
		Assert.Equal(Color.red, locked.color);
		Assert.Null(Game.Find("ShopTYPE3/ShopCount"));
		Assert.Equal("SPECIAL DUCK", Game.Text("ShopTYPE5/ShopName"));
		Assert.Null(Game.Find("ShopTYPE5/ShopPrice"));
		Assert.Equal("panel_unable_001", Game.Find("ShopTYPE5").GetComponent<UISprite>().spriteName);
	}
}
