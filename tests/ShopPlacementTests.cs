/*
 * Drives stage 1 through a Player that scripts clicks, mouse-downs, taps and waits, then checks
 * scene objects, label text, coins and herd size to pin down how the shop and placement mode
 * behave. Each test starts a fresh stage through Game.Stage1, which can take an action that seeds
 * PlayerPrefs before loading. Herd, Marker and GroundAtScreenCentre read shared game state so that
 * assertions stay short. The tests assume stage defaults seen in their numbers: 1500 coins, three
 * animals, a cap of ten and a duck price of 100.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The shop, and placement mode.
public class ShopPlacementTests
{
	/// <summary>
	/// Counts entries in the manager's animal data, so it follows buys, refunds and cancellations
	/// as soon as they happen.
	/// </summary>
	static int Herd { get { return AnimalManager.instance.GetAnimalData().Count; } }

	/// <summary>Where a ray through the middle of the screen meets the ground (y = 0).</summary>
	static Vector3 GroundAtScreenCentre()
	{
		Ray ray = MainCameraControl.instance.m_cMainCamera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		// Solves origin.y + t * direction.y = 0 for t; for example, origin y 10 and direction y
		// -0.5 give t = 20 along the ray.
		return ray.origin + ray.direction * (-ray.origin.y / ray.direction.y);
	}

	/// <summary>The sprite shown over an animal (its balloon, or its info icon in placement mode), else null.</summary>
	static string Marker(string animal)
	{
		// Requires a matching name, an active hierarchy and a UISprite, so a hidden marker yields
		// null rather than its sprite.
		GameObject go = Engine.SceneObjects.FirstOrDefault(g => g.name == animal && g.activeInHierarchy && null != g.GetComponent<UISprite>());
		return null == go ? null : go.GetComponent<UISprite>().spriteName;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A 0.01 world-unit tolerance absorbs float error between the computed ground point and
		// where the animal ends up.
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
	}

	[Fact]
	public void Shop_ListsTheStageAnimalsByPlayerLevel()
	{
		// XP 100 gives level 2, so TYPE3 shows its level requirement and the locked panel sprite
		// instead of a price.
		Player p = Game.Stage1(() => PlayerPrefs.SetInt("PlayerXP", 100));	// level 2
		p.Do("click ShopButton");
		Assert.NotNull(Game.Find("Shop"));
		Assert.Null(Game.Find("ShopButton"));
		Assert.Equal("DUCK", Game.Text("ShopTYPE1/ShopName"));
		Assert.Equal("100", Game.Text("ShopTYPE1/ShopPrice"));
		Assert.Equal("3", Game.Text("ShopTYPE1/ShopCount"));
		Assert.Equal("200", Game.Text("ShopTYPE2/ShopPrice"));
		Assert.Equal("REACH LEVEL 4", Game.Text("ShopTYPE3/ShopPrice"));
		Assert.Equal("panel_unable_001", Game.Find("ShopTYPE3").GetComponent<UISprite>().spriteName);
		Assert.Equal("SPECIAL DUCK", Game.Text("ShopTYPE5/ShopName"));
		Assert.Null(Game.Find("ShopTYPE5/ShopPrice"));

		p.Do("click ShopTYPE3");	// locked: nothing happens
		Assert.NotNull(Game.Find("Shop"));
		Assert.Equal(3, Herd);
		p.Do("click ShopXButton");
		Assert.Null(Game.Find("Shop"));
		Assert.NotNull(Game.Find("ShopButton"));
	}

	[Fact]
	public void Shop_BuyingAnAnimalChargesItAndOpensItsPlacement()
	{
		Player p = Game.Stage1();
		p.Do("click ShopButton", "click ShopTYPE1");
		// Coins drop from 1500 by the duck's 100 to 1400, and the animal is added to the herd
		// before placement is confirmed.
		Assert.Equal(1400, Game.Coins);
		Assert.Equal(4, Herd);
		Assert.Equal(AnimalManager.ANIMALTYPE.TYPE1, AnimalManager.instance.AddLastNaimalInfo().m_eNowType);
		// The placement UI for the new animal opens as soon as the purchase succeeds, replacing
		// the shop.
		Assert.NotNull(Game.Find("DisposeUIAnimalInfo31Add"));
		Assert.Null(Game.Find("Shop"));
		Assert.Equal("4/10", Game.Text("AnimalCount"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Shop_FullFarmShowsTheFarmFullPopupAndChargesNothing()
	{
		Player p = Game.Stage1();
		// Seven buy-and-confirm rounds take three animals up to the cap of ten and spend 700,
		// leaving 800.
		for (int i = 0; i < 7; i++)
			p.Do("click ShopButton", "click ShopTYPE1", "click DisposeOK");
		Assert.Equal(10, Herd);
		Assert.Equal(800, Game.Coins);
		// An eighth purchase at the cap shows the popup and changes neither the herd nor the
		// coins.
		p.Do("click ShopButton", "click ShopTYPE1");
		Assert.NotNull(Game.Find("PopupFramFullBG(Clone)"));
		Assert.Equal(10, Herd);
		Assert.Equal(800, Game.Coins);
	}

	[Fact]
	public void Shop_TooFewCoinsShowsTheCoinCheckAndBuysNothing()
	{
		// 99 coins is one short of the duck's 100-coin price.
		Player p = Game.Stage1(() => PlayerPrefs.SetInt("PlayerPoint", 99));
		p.Do("click ShopButton", "click ShopTYPE1");
		Assert.NotNull(Game.Find("PopupCoinCheckBG(Clone)"));
		Assert.Equal(3, Herd);
		Assert.Equal(99, Game.Coins);
	}

	[Fact]
	public void Placement_ConfirmKeepsTheNewAnimalWhereItStands()
	{
		Player p = Game.Stage1();
		p.Do("click ShopButton", "click ShopTYPE1");
		AnimalInfo bought = AnimalManager.instance.AddLastNaimalInfo();
		Vector3 spot = bought.m_goChild.transform.position;
		p.Do("click DisposeOK");
		Assert.Null(bought.m_pDisposeUI);
		Assert.Null(Game.Find("DisposeUIAnimalInfo31Add"));
		Assert.Equal(4, Herd);
		Assert.Equal(1400, Game.Coins);
		// Confirming keeps the position that placement gave the animal and clears its placement UI
		// reference.
		Assert.Equal(spot, bought.m_goChild.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Placement_CancelAfterABuyRefundsAndRemovesTheAnimal()
	{
		Player p = Game.Stage1();
		p.Do("click ShopButton", "click ShopTYPE1");
		GameObject bought = AnimalManager.instance.AddLastNaimalInfo().gameObject;
		p.Do("click DisposeCancel");
		Assert.Equal(1500, Game.Coins);
		Assert.Equal(3, Herd);
		// A destroyed GameObject converts to false in Unity, so this checks that the bought animal
		// was destroyed and not just hidden.
		Assert.False(bought);
		Assert.Null(Game.Find("DisposeUIAnimalInfo31Add"));

		// the mode switch cancels a pending placement the same way
		p.Do("click ShopButton", "click ShopTYPE1");
		Assert.Equal(1400, Game.Coins);
		// Switching mode with a purchase pending refunds the 100 coins and removes the animal,
		// just as Cancel does.
		p.Do("click TempUI");
		Assert.Equal(1500, Game.Coins);
		Assert.Equal(3, Herd);
	}

	[Fact]
	public void Placement_MovingAnAnimalAndCancellingPutsItBack()
	{
		Player p = Game.Stage1();
		AnimalInfo a = AnimalManager.instance.GetAnimalData()[0];
		Vector3 home = a.m_goChild.transform.localPosition;
		// In relocation mode, a mouse-down on TYPE1 followed by a tap opens its popup without
		// moving the animal.
		p.Do("click RelocationModeButton", "mousedown TYPE1", "tap");
		Assert.NotNull(Game.Find("AnimalPopupUIAnimalInfo0"));
		Assert.Equal(home, a.m_goChild.transform.localPosition);

		p.Do("click AnimalMove");
		Assert.Null(Game.Find("AnimalPopupUIAnimalInfo0"));
		Assert.NotNull(Game.Find("DisposeUIAnimalInfo0"));
		// In move mode, the same gesture carries the animal to the ground point under the screen
		// centre.
		p.Do("mousedown TYPE1", "tap");
		Near(GroundAtScreenCentre(), a.m_goChild.transform.position);

		p.Do("click DisposeCancel");
		// Exact equality means that cancelling must restore the stored local position.
		Assert.Equal(home, a.m_goChild.transform.localPosition);
		Assert.Null(Game.Find("DisposeUIAnimalInfo0"));
		Assert.Equal(3, Herd);
		Assert.Equal(1500, Game.Coins);
	}

	[Fact]
	public void Placement_ModeButtonsSwitchTheModeAndItsInterface()
	{
		Player p = Game.Stage1();
		p.Do("click ArrangementButton");
		Assert.Equal(MainCameraControl.CONTROLTYPE.DISPOSE, MainCameraControl.instance.m_eControlType);
		Assert.NotNull(Game.Find("ArrangementXButton"));
		Assert.Null(Game.Find("BottomMenu"));
		Assert.Null(Game.Find("TopMenu"));
		Assert.Equal("bttn_info_001", Marker("AnimalInfo0"));
		p.Do("click ArrangementXButton");
		Assert.Equal(MainCameraControl.CONTROLTYPE.CAMERA, MainCameraControl.instance.m_eControlType);
		Assert.Null(Game.Find("ArrangementXButton"));
		Assert.NotNull(Game.Find("BottomMenu"));
		Assert.NotNull(Game.Find("TopMenu"));

		// Waiting lets dung and mushroom items appear, so the mode switch below has items to hide
		// and show again.
		p.Do("wait 12");	// dung and mushroom are out
		p.Do("click TempUI");
		// The first switch hides the items and the animal's balloon; the second brings them back
		// along with the feed balloon.
		Assert.Equal("bttn_layout_001", Game.Find("ModeUI").GetComponent<UISprite>().spriteName);
		Assert.Null(Game.Find("DungItem"));
		Assert.Null(Game.Find("MushRoomIte"));
		Assert.Null(Marker("AnimalInfo0"));
		p.Do("click TempUI");
		Assert.Equal("bttn_rotation_001", Game.Find("ModeUI").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Game.Find("DungItem"));
		Assert.NotNull(Game.Find("MushRoomIte"));
		Assert.Equal("balloon_feed_001", Marker("AnimalInfo0"));

		// leaving the arrangement by its close button shows them again too
		p.Do("click ArrangementButton", "click ArrangementXButton");
		Assert.NotNull(Game.Find("DungItem"));
		Assert.Equal("balloon_feed_001", Marker("AnimalInfo0"));
	}
}
