/*
 * Drives stage 1 through a Player that runs scripted commands (waits, mouse downs, clicks,
 * touches) and checks the state that follows: timed items, intruders, camera touch control, buying
 * farm levels, scattering the herd and the upgrade window. Each test starts a fresh stage with
 * Game.Stage1, which can seed PlayerPrefs first. Results are read back through the managers'
 * singletons and through Game.Find by object name. Times are game seconds advanced by the Player,
 * so the asserted boundaries are the game's timers as seen from a new stage.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using STATE = AnimalManager.ANIMALSTATE;

// Items, intruders, the camera, farm expansion, relocation and the upgrade window.
public class FieldTests
{
	static int XP { get { return PlayerManager.instance.GetXP(); } }
	static AnimalInfo Animal(int i) { return AnimalManager.instance.GetAnimalData()[i]; }

	/// <summary>Plays until the named object is on screen (at most the given seconds) and returns it.</summary>
	static GameObject WaitFor(Player p, string name, float seconds)
	{
		// Steps of 0.05 s catch the object within one step of its appearance; if it never shows,
		// the loop stops at the limit and null is returned.
		for (float t = 0f; t < seconds && null == Game.Find(name); t += 0.05f)
			p.Do("wait 0.05");
		return Game.Find(name);
	}

	[Fact]
	public void Items_DungGivesXPAndMushroomGivesCoins()
	{
		Player p = Game.Stage1();
		Assert.Null(Game.Find("DungItem"));
		Assert.Null(Game.Find("MushRoomIte"));
		p.Do("wait 12");
		GameObject dung = Game.Find("DungItem"), mushroom = Game.Find("MushRoomIte");
		Assert.NotNull(dung);
		Assert.NotNull(mushroom);

		// Counters are read first so rewards are checked as deltas: a dung gives 10 XP and a
		// mushroom 20 coins, and each object is destroyed by its tap, since a destroyed Unity
		// object compares false.
		int xp = XP, coins = Game.Coins;
		p.Do("mousedown DungItem");
		Assert.Equal(xp + 10, XP);
		Assert.False(dung);
		p.Do("mousedown MushRoomIte");
		Assert.Equal(coins + 20, Game.Coins);
		Assert.False(mushroom);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Items_LeaveAfterTheirDeleteTime()
	{
		Player p = Game.Stage1();
		// The dung spawns by 10.5 s and lasts between 19.9 and 20.1 s more; expiring untapped pays
		// nothing, so XP stays 0.
		GameObject dung = WaitFor(p, "DungItem", 10.5f);
		Assert.NotNull(dung);
		p.Do("wait 19.9");
		Assert.True(dung);
		p.Do("wait 0.2");
		Assert.False(dung);
		Assert.Equal(0, XP);
	}

	[Fact]
	public void Intruder_WarnsSpawnsWalksToAnAnimalAndDiesAfterItsTaps()
	{
		Player p = Game.Stage1();
		// The alert appears between 27 and 28 s with the warning sound, and the intruder follows
		// within 2.1 s of the alert.
		p.Do("wait 27");
		Assert.Null(Game.Find("AttackAlertIcon"));
		Assert.NotNull(WaitFor(p, "AttackAlertIcon", 1f));
		Assert.Equal("ATTACKWARNING", Soundmanager.instance.m_pEffectSound.lastPlayed.name);
		Assert.Null(Game.Find("Attack0"));

		GameObject intruder = WaitFor(p, "Attack0", 2.1f);
		Assert.NotNull(intruder);
		// The check only needs the intruder to close more than one unit on animal 0, so no fixed
		// path is assumed.
		Vector3 target = Animal(0).m_goChild.transform.position;
		float far = (intruder.transform.position - target).magnitude;
		p.Do("wait 6");	// 4 s still, then on its way
		Assert.True((intruder.transform.position - target).magnitude < far - 1f);

		int xp = XP;
		// The first two taps pay nothing; the third gives 15 XP, clears the alert and the attack
		// list, and the object is gone a second later.
		p.Do("mousedown Attack0", "mousedown Attack0");
		Assert.Equal(xp, XP);
		p.Do("mousedown Attack0");
		Assert.Equal(xp + 15, XP);
		Assert.Null(Game.Find("AttackAlertIcon"));
		Assert.Empty(AttackManager.instance.m_lpAttack);
		p.Do("wait 1");
		Assert.False(intruder);
		p.Do("wait 3");	// it would have arrived by now
		Assert.Equal(STATE.GROWINGPREY, Animal(0).m_eNowState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Intruder_AlertIconTapsEveryIntruder()
	{
		Player p = Game.Stage1();
		p.Do("wait 30");
		Assert.NotNull(Game.Find("Attack0"));
		int xp = XP;
		// Each click on the alert counts as a tap on the intruder, so three clicks give the same
		// 15 XP.
		p.Do("click AttackAlertIcon", "click AttackAlertIcon", "click AttackAlertIcon");
		Assert.Equal(xp + 15, XP);
		Assert.Empty(AttackManager.instance.m_lpAttack);
		Assert.Null(Game.Find("AttackAlertIcon"));
	}

	[Fact]
	public void Intruder_MakesItsAnimalSickAndLeavesWhenAllAreSick()
	{
		Player p = Game.Stage1();
		// Left alone, the intruder turns animal 0 to CURE by 38 s while animal 1 stays healthy,
		// and the AttackInfo marker sits on the sick animal.
		p.Do("wait 38");
		Assert.Equal(STATE.CURE, Animal(0).m_eNowState);
		Assert.Equal(STATE.GROWINGPREY, Animal(1).m_eNowState);
		Vector3 at = Game.Find("AttackInfo0").transform.position;
		Assert.True((at - Animal(0).m_goChild.transform.position).magnitude < 0.01f);
		Assert.NotNull(Game.Find("AttackAlertIcon"));

		p.Do("wait 28");	// a second intruder comes; the two go for the two healthy animals
		Assert.All(AnimalManager.instance.GetAnimalData(), a => Assert.Equal(STATE.CURE, a.m_eNowState));
		Assert.Empty(AttackManager.instance.m_lpAttack);
		Assert.Null(Game.Find("AttackAlertIcon"));
		p.Do("wait 1");
		Assert.Null(Game.Find("Attack0"));
		Assert.Null(Game.Find("Attack1"));
	}

	[Fact]
	public void Camera_OneFingerPansTwoFingersZoomAndTwist()
	{
		Player p = Game.Stage1();
		SmoothFollow cam = PlayScene.instance.m_pCamera;
		Vector3 target = cam.target.position, eye = cam.transform.position;
		p.Do("touch 600 360", "touch 700 360", "touch");
		Assert.Equal(target.x - 4f, cam.target.position.x, 3);	// 100 px * 0.04 against the finger
		Assert.Equal(eye.x - 4f, cam.transform.position.x, 3);

		p.Do("wait 1");
		float distance = cam.GetDistance();
		// Spreading two fingers from 270 to 280 px apart leaves the camera 4.5 units closer.
		p.Do("touch 505 360 775 360", "touch 500 360 780 360", "wait 0.5", "touch");
		Assert.Equal(distance - 4.5f, cam.GetDistance(), 3);

		Assert.Equal(0f, cam.rotationY);
		float yaw = cam.transform.eulerAngles.y;
		p.Do("touch 540 350 740 370", "touch 540 360 740 360", "wait 0.5", "touch");
		Assert.NotEqual(0f, cam.rotationY);
		Assert.NotEqual(yaw, cam.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void Camera_PanStopsAtThePenEdgeAndTouchesDoNothingWhileTheShopIsOpen()
	{
		Player p = Game.Stage1();
		SmoothFollow cam = PlayScene.instance.m_pCamera;
		// A 20000 px drag overshoots the pen, and the target stops at x 250.
		p.Do("touch 0 360", "touch -20000 360", "touch");
		Assert.Equal(250f, cam.target.position.x, 3);

		p.Do("click ShopButton");
		Vector3 target = cam.target.position;
		p.Do("touch 0 360", "touch 500 360", "touch");
		Assert.Equal(target, cam.target.position);
	}

	[Fact]
	public void CameraIcon_SwitchesBetweenCameraAndPlacementMode()
	{
		Player p = Game.Stage1();
		p.Do("click CameraIcon");
		Assert.Equal(MainCameraControl.CONTROLTYPE.DISPOSE, MainCameraControl.instance.m_eControlType);
		Assert.NotNull(Game.Find("RelocationButton"));
		Assert.Null(Game.Find("ShopButton"));
		p.Do("click CameraIcon");
		Assert.Equal(MainCameraControl.CONTROLTYPE.CAMERA, MainCameraControl.instance.m_eControlType);
		Assert.Null(Game.Find("RelocationButton"));
		Assert.NotNull(Game.Find("ShopButton"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Expansion_BuysTheNextFarmLevelOrAsksForCoins()
	{
		Player p = Game.Stage1();
		FarmExpansion icon = PlayScene.instance.m_pExpansionIcon;
		Assert.Equal(1000, icon.m_nPrice);
		// A new stage holds 1500 coins, so level 1 at 1000 leaves 500. It is saved under
		// PlayStage1Upgrade0, raises the limit to 15 and sets the next price to 2000.
		p.Do("click ExpansionIcon");
		Assert.Equal(500, Game.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayStage1Upgrade0"));
		Assert.Equal(15, AnimalManager.instance.m_nLimitCount);
		Assert.Equal("3/15", Game.Text("AnimalCount"));
		Assert.Equal(2000, icon.m_nPrice);

		p.Do("click ExpansionIcon");
		Assert.NotNull(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Equal(500, Game.Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayStage1Upgrade0"));

		p.Do("click MenuBackButton", "click 01_Stage1", "wait 0.5");
		Assert.Equal(15, AnimalManager.instance.m_nLimitCount);
		Assert.Equal(2000, PlayScene.instance.m_pExpansionIcon.m_nPrice);
	}

	[Fact]
	public void Expansion_LastLevelHidesTheIcon()
	{
		Player p = Game.Stage1(() =>
		{
			// Seeding level 7 with exactly the last price in coins buys the final level and leaves
			// 0 coins.
			PlayerPrefs.SetInt("PlayStage1Upgrade0", 7);
			PlayerPrefs.SetInt("PlayerPoint", 99000);
		});
		Assert.Equal(99000, PlayScene.instance.m_pExpansionIcon.m_nPrice);
		p.Do("click ExpansionIcon");
		Assert.Equal(0, Game.Coins);
		Assert.Equal(8, PlayerPrefs.GetInt("PlayStage1Upgrade0"));
		Assert.Equal(80, AnimalManager.instance.m_nLimitCount);
		Assert.Null(Game.Find("ExpansionIcon"));
		Assert.Equal(new[] { "Fence4" }, PlayScene.instance.m_goFence.Where(f => f.activeSelf).Select(f => f.name));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Relocation_ScattersTheAnimalsInsideTheFarm()
	{
		Player p = Game.Stage1();
		Vector3[] before = AnimalManager.instance.GetAnimalData().Select(a => a.m_goChild.transform.localPosition).ToArray();
		// Every animal moves to a new spot on the ground plane, inside the x and z box whose two
		// corners the level-0 farm info holds.
		p.Do("click RelocationModeButton", "click RelocationButton");
		Vector3[] area = UpgradeManager.instance.m_pFarmInfo[0].m_vLimitValue;
		for (int i = 0; i < before.Length; i++)
		{
			Vector3 at = Animal(i).m_goChild.transform.localPosition;
			Assert.NotEqual(before[i], at);
			Assert.InRange(at.x, area[0].x, area[1].x);
			Assert.InRange(at.z, area[0].z, area[1].z);
			Assert.Equal(0f, at.y);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpgradeWindow_OpensOverTheShopIconFreezesTheFarmAndCloses()
	{
		Player p = Game.Stage1();
		// While the window is open the farm does not advance: after 12 s the animal is still
		// GROWING and no dung has spawned. After closing, it reaches GROWINGPREY within 5.5 s.
		p.Do("click UpgradeButton");
		Assert.NotNull(Game.Find("UpgradeWindow"));
		Assert.Null(Game.Find("ShopButton"));
		p.Do("wait 12");
		Assert.Equal(STATE.GROWING, Animal(0).m_eNowState);
		Assert.Null(Game.Find("DungItem"));

		p.Do("click UpgradeXButton");
		Assert.Null(Game.Find("UpgradeWindow"));
		Assert.NotNull(Game.Find("ShopButton"));
		p.Do("wait 5.5");
		Assert.Equal(STATE.GROWINGPREY, Animal(0).m_eNowState);
	}
}
