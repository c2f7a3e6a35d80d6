// The start: the prefabs under every Resources path the scripts load (Animal/..., Prefabs/..., Item/...,
// Attack/...), plus the effect and shadow prefabs the EffectManager inspector holds. No art: models are
// blank objects with a collider and an Animator; widgets carry the sprite names the scripts expect.
using System;
using UnityEngine;
using static Build;
using BT = ButtonClick.BUTTONTYPE;

public static partial class Scenes
{
	/// <summary>
	/// Filled by RegisterPrefabs and copied into EffectManager by the stage builder Play, so they
	/// stay null until Register has run and no stage may be built before it.
	/// </summary>
	static GameObject[] effectPrefabs;
	static GameObject shadowPrefab;

	/// <summary>
	/// Each entry is registered as "Animal/" + entry; the stage folder only shapes the path, since
	/// the model is named after the part behind the slash.
	/// </summary>
	static readonly string[] Models = {
		"Stage1/Step1", "Stage1/Step2", "Stage1/Step3", "Stage1/Step4_1", "Stage1/Step4_2", "Stage1/Step4_3",
		"Stage1/Step5_1", "Stage1/Step5_2", "Stage1/Step5_3", "Stage1/Step5_4", "Stage1/Step5_5",
		"Stage2/Step1", "Stage2/Step2", "Stage2/Step3", "Stage2/Step3_1", "Stage2/Step3_2", "Stage2/Step4_1",
		"Stage2/Step4_2", "Stage2/Step4_3", "Stage2/Step5_1", "Stage2/Step5_2", "Stage2/Step5_3", "Stage2/Step5_4",
		"Stage3/Step1", "Stage3/Step2", "Stage3/Step3_1", "Stage3/Step3_2", "Stage3/Step4_1", "Stage3/Step4_2",
		"Stage3/Step5_1", "Stage3/Step5_2" };

	/// <summary>
	/// Registers every prefab through Engine.Prefab but keeps only the effect and shadow results;
	/// it ends with RegisterPopups, so one call registers every Resources path.
	/// </summary>
	static void RegisterPrefabs()
	{
		// EffectManager.m_goEffect: one per EFFECTTYPE, in order; the walk dust is a particle system.
		string[] effects = Enum.GetNames(typeof(EffectManager.EFFECTTYPE));
		// One slot per EFFECTTYPE name. Enum.GetNames lists members by ascending value, so slot i
		// matches the member whose value is i when the values run 0, 1, 2 without gaps.
		effectPrefabs = new GameObject[effects.Length];
		for (int i = 0; i < effects.Length; i++)
		{
			// Declared inside the loop body so that every lambda captures its own copy: the member
			// ANIMALMOVE gives "EffectANIMALMOVE" and the path "Effects/EffectANIMALMOVE".
			string name = "Effect" + effects[i];
			effectPrefabs[i] = Engine.Prefab("Effects/" + name, () =>
			{
				GameObject go = Obj(name);
				if (name == "EffectANIMALMOVE")
					go.AddComponent<ParticleSystem>();
				return go;
			});
		}
		shadowPrefab = Engine.Prefab("Effects/Shadow", () => Obj("Shadow"));

		// animals: the holder and one model per step path (AnimalManager renames a model to its type)
		Engine.Prefab("Animal/AnimalInfo", () =>
		{
			GameObject go = Obj("AnimalInfo");
			AnimalInfo a = go.AddComponent<AnimalInfo>();
			// The holder points at its own object, and its info icon offset is (0, 2, 0), two
			// units straight up.
			a.m_goThis = go;
			a.m_vInfoIconOffset = new Vector3(0f, 2f, 0f);
			return go;
		});
		foreach (string path in Models)
			Engine.Prefab("Animal/" + path, () =>
			{
				// The model takes the text after the first slash, so "Stage1/Step4_1" gives
				// "Step4_1"; a path without a slash gets IndexOf -1 and keeps its whole text.
				GameObject go = Model(path.Substring(path.IndexOf('/') + 1));
				go.AddComponent<Dispose>();
				return go;
			});

		// the widgets that follow an animal
		Engine.Prefab("Prefabs/AnimalState", () =>
		{
			GameObject go = Obj("AnimalState").Tap();
			// The same UISprite is added to the object and stored as m_uspThis, so AnimalStateUI
			// works on the sprite of its own object.
			go.AddComponent<AnimalStateUI>().m_uspThis = go.AddComponent<UISprite>();
			return go;
		});
		Engine.Prefab("Prefabs/AnimalInfoButton", () =>
		{
			GameObject go = Obj("AnimalInfoButton").Tap();
			UISprite s = go.AddComponent<UISprite>();
			s.spriteName = "bttn_info_001";
			// Built like a Follower but by hand: one sprite, bttn_info_001, with DisposeUI
			// pointing at it and AttackInfoButton beside it, and no child buttons.
			go.AddComponent<DisposeUI>().m_uspThis = s;
			go.AddComponent<AttackInfoButton>();
			return go;
		});
		// Follower names the background after the prefab, so these two get bg_disposeui and
		// bg_animalpopupui; the buttons are added in the order given.
		Engine.Prefab("Prefabs/DisposeUI", () => Follower("DisposeUI", "DisposeOK", BT.DISPOSEOK, "DisposeCancel", BT.DISPOSECANCLE));
		Engine.Prefab("Prefabs/AnimalPopupUI", () => Follower("AnimalPopupUI", "AnimalMove", BT.ANIMALMOVE, "AnimalInfoOpen", BT.ANIMALINFO));

		// items and intruders
		Item("Item/Dung", "Dung", ClickItem.ITEMTYPE.DUNG);
		Item("Item/Mushroom", "Mushroom", ClickItem.ITEMTYPE.MUSHROOM);
		Engine.Prefab("Attack/AttackInfo", () =>
		{
			GameObject go = Obj("AttackInfo");
			go.AddComponent<AttackInfo>().m_goThis = go;
			return go;
		});
		Engine.Prefab("Attack/Attack", () =>
		{
			GameObject go = Model("Attack");
			AttackCollider c = go.AddComponent<AttackCollider>();
			c.m_goThis = go;
			c.m_goTarget = go;
			return go;
		});
		Engine.Prefab("Attack/AttackHPBG", () =>
		{
			GameObject go = Obj("AttackHPBG");
			AttackHp hp = go.AddComponent<AttackHp>();
			hp.m_usBG = go.AddComponent<UISprite>();
			hp.m_usBG.spriteName = "hp_bg_001";
			// AttackHp holds both sprites: the background UISprite on this object and the bar from
			// Sprite, named AttackHPBar with sprite hp_bar_001.
			hp.m_usBar = Sprite(go, "AttackHPBar", "hp_bar_001");
			return go;
		});

		RegisterPopups();
	}

	/// <summary>A DisposeUI that follows an animal, with its two buttons.</summary>
	static GameObject Follower(string name, string first, BT firstType, string second, BT secondType)
	{
		GameObject go = Obj(name);
		UISprite s = go.AddComponent<UISprite>();
		// Lowercased with the invariant culture so the sprite name does not change with the
		// machine's locale: "AnimalPopupUI" gives "bg_animalpopupui".
		s.spriteName = "bg_" + name.ToLowerInvariant();
		go.AddComponent<DisposeUI>().m_uspThis = s;
		Button(go, first, firstType);
		Button(go, second, secondType);
		return go;
	}

	/// <summary>
	/// Registers a clickable item at path. The lambda captures name and type and sets the ITEMTYPE
	/// and m_goThis on the ClickItem it builds.
	/// </summary>
	static void Item(string path, string name, ClickItem.ITEMTYPE type)
	{
		Engine.Prefab(path, () =>
		{
			GameObject go = Model(name);
			ClickItem item = go.AddComponent<ClickItem>();
			item.m_eType = type;
			item.m_goThis = go;
			return go;
		});
	}

	// ---- popups (PopupManager parents them under itself, one at a time) ----

	/// <summary>A popup: root sprite with PopupDestory, a "CloseButton" unless told otherwise, and its content.</summary>
	static void Popup(string name, Action<GameObject> content, bool close = true)
	{
		Engine.Prefab("Prefabs/" + name, () =>
		{
			GameObject root = Obj(name).Tap();
			root.AddComponent<UISprite>().spriteName = "popup_bg_001";
			root.AddComponent<PopupDestory>();
			// Popups whose content brings its own answer buttons pass close = false: CoinCheck,
			// StageOpen, Paused and LevelUp get no CloseButton.
			if (close)
				Button(root, "CloseButton", BT.POPUPXBUTTON, root);
			content(root);
			return root;
		});
	}

	static void RegisterPopups()
	{
		Popup("PopupOptionBG", r =>
		{
			Option(r, "OptionAnimal", OptionSelect.OPTIONTYPE.ANIMALSOUND);
			Option(r, "OptionEffect", OptionSelect.OPTIONTYPE.EFFECTSOUND);
			Option(r, "OptionBGM", OptionSelect.OPTIONTYPE.BGMSOUND);
		});
		Popup("PopupAdMobBG", r => Button(r, "AdMobYesButton", BT.ADMOBYES, r));
		Popup("PopupCoinCheckBG", r =>
		{
			Label(r, "CoinCheckText", "NOT ENOUGH COINS. BUY MORE?");
			Button(r, "CoinCheckYesButton", BT.COINCHECKYES, r);
			Button(r, "CoinCheckNoButton", BT.COINCHECKNO, r);
		}, false);
		Popup("PopupCoinBonusBG", r => Button(r, "BonusCoinGetButton", BT.BONUSCOINGET, r));
		Popup("PopupBuyCoinSelectBG", r =>
		{
			// Five coin packs, i = 0 to 4, with sprites panel_coin_001 to panel_coin_005 and
			// BUYTYPE values 0 to 4.
			for (int i = 0; i < 5; i++)
			{
				GameObject go = Sprite(r, "BuyCoinType" + (i + 1), "panel_coin_00" + (i + 1)).gameObject.Tap();
				BuyCoinType b = go.AddComponent<BuyCoinType>();
				b.m_eType = (BuyCoinType.BUYTYPE)i;
				b.m_ulbCoin = Label(go, "BuyCoin" + (i + 1) + "Coin", "");
				b.m_ulbCash = Label(go, "BuyCoin" + (i + 1) + "Cash", "");
				// Tables.BuyCoins holds coin and cash values side by side. Pack i reads indices 2i
				// and 2i + 1, so the last pack reads 8 and 9 and the array needs at least ten
				// entries.
				b.m_sCoinValue = Tables.BuyCoins[2 * i];
				b.m_sCashValue = Tables.BuyCoins[2 * i + 1];
			}
		});
		Popup("PopupStageOpenBG", r =>
		{
			// The popup component and its labels sit on a child named StageOpen, while the two
			// buttons go on the root.
			PopupStageOpen open = Obj("StageOpen", r).AddComponent<PopupStageOpen>();
			open.m_uiTitle = Label(open.gameObject, "StageOpenTitle", "");
			open.m_uiPrice = Label(open.gameObject, "StageOpenPrice", "");
			Button(r, "StageOpenButton", BT.STAGEOPEN, r);
			Button(r, "StageCancelButton", BT.STAGECANCEL, r);
		}, false);
		Popup("PopupPlayerInfoBG", r =>
		{
			PlayerInfoPopup p = Obj("PlayerInfo", r).AddComponent<PlayerInfoPopup>();
			p.m_ulbLevel = Label(p.gameObject, "PlayerInfoLevel", "");
			p.m_ulbExp = Label(p.gameObject, "PlayerInfoExp", "");
		});
		Popup("PopupPausedBG", r =>
		{
			Button(r, "PausedPlayButton", BT.PAUSEDPLAY, r);
			Button(r, "PausedMenuButton", BT.PAUSEDMENU, r);
			Button(r, "PausedExitButton", BT.PAUSEDEXIT, r);
		}, false);
		Popup("PopupLevelUpBG", r =>
		{
			PopupLevelUp p = Obj("LevelUp", r).AddComponent<PopupLevelUp>();
			p.m_ulbLevel = Label(p.gameObject, "LevelUpLevel", "");
			p.m_ulbCoin = Label(p.gameObject, "LevelUpCoin", "");
			Button(r, "LevelUpGetButton", BT.LEVELUPGET, r);
			Button(r, "BonusCoinGetButton", BT.BONUSCOINGET, r);
		}, false);
		Popup("PopupGrowthBG", r => Label(r, "GrowthText", "FULLY GROWN!"));
		Popup("PopupAnimalInfoBG", r =>
		{
			AnimalInfoPopup p = Obj("PopupAnimalInfo", r).AddComponent<AnimalInfoPopup>();
			p.m_ulbTitle = Label(p.gameObject, "AnimalInfoTitle", "");
			p.m_ulbDay = Label(p.gameObject, "AnimalInfoDay", "");
			p.m_ulbCoin = Label(p.gameObject, "AnimalInfoCoin", "");
			p.m_uspLife = Sprite(p.gameObject, "AnimalInfoLife", "gauge_life_001");
			Button(r, "AnimalSellButton", BT.ANIMALSELL, r);
		});
		Popup("PopupBannersMoreGamesBG", r =>
		{
			PopupBannersMoreGame p = r.AddComponent<PopupBannersMoreGame>();
			p.m_pBanner = new BannersInfo[4];
			for (int i = 0; i < p.m_pBanner.Length; i++)
			{
				p.m_pBanner[i] = new BannersInfo();
				// Loads Textures/banner1 to banner4 from Resources; each banner also gets two
				// store link strings ending in its number.
				p.m_pBanner[i].m_tImage = (Texture)Resources.Load("Textures/banner" + (i + 1), typeof(Texture2D));
				p.m_pBanner[i].m_sAndroidURL = "market://details?id=com.example.farm" + (i + 1);
				p.m_pBanner[i].m_sIOSURL = "itms-apps://itunes.apple.com/app/id10000" + (i + 1);
			}
			p.m_pLink = new MoreGameLink[3];
			for (int i = 0; i < p.m_pLink.Length; i++)
			{
				GameObject go = Obj("MoreGameLink" + (i + 1), r).Tap();
				p.m_pLink[i] = go.AddComponent<MoreGameLink>();
				p.m_pLink[i].m_uiImage = go.AddComponent<UITexture>();
			}
		});
		Popup("PopupFramFullBG", r => Label(r, "FarmFullText", "THE FARM IS FULL"));
		Popup("PopupFarmInfoBG", r =>
		{
			PopupFarmInfo p = Obj("FarmInfo", r).AddComponent<PopupFarmInfo>();
			p.m_ulTitle = Label(p.gameObject, "FarmInfoTitle", "");
			p.m_ulAnimalCount = Label(p.gameObject, "FarmInfoCount", "");
			p.m_ulMaxCount = Label(p.gameObject, "FarmInfoMax", "");
			Button(r, "PopupUpgradeButton", BT.POPUPUPGRADEBUTTON, r);
			Button(r, "PopupRelocationButton", BT.POPUPRELOCATION, r);
		});
	}

	/// <summary>An option switch: ON and OFF buttons whose On Click calls OptionSelect.ClickON / ClickOFF.</summary>
	static void Option(GameObject parent, string name, OptionSelect.OPTIONTYPE type)
	{
		// The OptionSelect sits on a child named after the option. Its switches are named name +
		// "On" and name + "Off", for example OptionBGMOn and OptionBGMOff.
		OptionSelect o = Obj(name, parent).AddComponent<OptionSelect>();
		o.m_eOptionType = type;
		o.m_uspON = Switch(o, name + "On", "bttn_on_blue_001", "ClickON");
		o.m_uspOFF = Switch(o, name + "Off", "bttn_off_grey_001", "ClickOFF");
	}

	/// <summary>
	/// Builds one switch: a sprite whose OnClickCall calls the given method on the OptionSelect,
	/// then a UIButton on the same object. The UIButton is what gets returned and stored.
	/// </summary>
	static UIButton Switch(OptionSelect option, string name, string sprite, string method)
	{
		GameObject go = Sprite(option.gameObject, name, sprite).gameObject.Tap();
		OnClickCall call = go.AddComponent<OnClickCall>();
		call.target = option;
		call.method = method;
		return go.AddComponent<UIButton>();
	}
}
