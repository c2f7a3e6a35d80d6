// The start: the scenes the scripts name, built in code with the classes of src/ and their inspector
// values - "CoverPage" (first), "MenuPage", "PlayStage1".."PlayStage3". Public for the tests:
//   Engine.Reset(); PlayerPrefs.FilePath = f; PlayerPrefs.DeleteAll(); Random.InitState(seed);
//   Scenes.Register(); Engine.LoadLevelNow(Scenes.First);  then drive it with new Player(writer).
// Any scene can be loaded directly: Soundmanager is in each, StageInfoManager in the menu and stages.
// The builders run inside Engine.Building (LoadLevelNow does that), so fields are set before Awake.
using System;
using UnityEngine;
using static Build;
using BT = ButtonClick.BUTTONTYPE;

public static partial class Scenes
{
	public const string First = "CoverPage";
	public const string Menu = "MenuPage";
	/// <summary>
	/// Index i builds stage i + 1, so "PlayStage1" builds Play(1).
	/// </summary>
	public static readonly string[] Stages = { "PlayStage1", "PlayStage2", "PlayStage3" };

	/// <summary>Registers the prefabs (Resources paths) and the levels. Calling it again rebuilds them.</summary>
	public static void Register()
	{
		// Prefabs go first because Play copies effectPrefabs and shadowPrefab into EffectManager;
		// a stage built before them would hand it nulls.
		RegisterPrefabs();
		Engine.RegisterLevel(First, Cover);
		Engine.RegisterLevel(Menu, MenuPage);
		for (int i = 0; i < Stages.Length; i++)
		{
			// stage copies the loop value for the lambda. Computing i + 1 inside the lambda would
			// read the shared loop variable after the loop, 3, and build Play(4) for every level.
			int stage = i + 1;
			Engine.RegisterLevel(Stages[i], () => Play(stage));
		}
	}

	// ---- shared pieces ----

	/// <summary>Soundmanager (kept across loads; a later copy removes itself), in every scene so that
	/// any scene can be started on its own.</summary>
	static void Sound()
	{
		GameObject go = Obj("Soundmanager");
		Soundmanager s = go.AddComponent<Soundmanager>();
		s.m_pEffectSound = Obj("EffectSound", go).AddComponent<AudioSource>();
		s.m_pAttackSound = Obj("AttackSound", go).AddComponent<AudioSource>();
		s.m_pAnimalAutoSound = Obj("AnimalAutoSound", go).AddComponent<AudioSource>();
		s.m_pAnimalClickSound = Obj("AnimalClickSound", go).AddComponent<AudioSource>();
		s.m_pBGMSound = Obj("BGMSound", go).AddComponent<AudioSource>();
		// Each clip array follows its enum, so index i holds the clip named after the member that
		// Enum.GetNames lists i-th.
		s.m_acEffect = Clips(typeof(Soundmanager.EFFECTSOUND));
		s.m_acAttack = Clips(typeof(Soundmanager.ATTACKSOUND));
		s.m_acAnimal = Clips(typeof(Soundmanager.ANIMALSOUND));
		s.m_pAds = go.AddComponent<NGAdmob>();
	}

	static AudioClip[] Clips(Type e)
	{
		// Enum.GetNames orders names by underlying value; the clips made here carry nothing but
		// that name.
		string[] names = Enum.GetNames(e);
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = new AudioClip { name = names[i] };
		return clips;
	}

	static GameObject UiRoot()
	{
		GameObject root = Obj("UI_Root");
		root.AddComponent<UIRoot>().manualHeight = 720;
		// The UI camera is a child of UI_Root; a stage's 3D camera is a separate object built in
		// Play.
		Obj("Camera", root).AddComponent<Camera>();
		return root;
	}

	/// <summary>PlayerManager with its level bar and coin label.</summary>
	static void Hud(GameObject root)
	{
		// PlayerManager gets its two parts through fields once both exist: the level bar, whose
		// label starts at "1", and the coin label, which starts at "0".
		GameObject go = Obj("PlayerManager", root);
		PlayerManager pm = go.AddComponent<PlayerManager>();
		LevelExpManager lv = Obj("LevelExp", go).AddComponent<LevelExpManager>();
		lv.m_sprBG = Sprite(lv.gameObject, "LevelBG", "gauge_bg_001");
		lv.m_sprBar = Sprite(lv.gameObject, "LevelBar", "gauge_bar_001");
		lv.m_ulbLevel = Label(lv.gameObject, "LevelLabel", "1");
		CoinManager coin = Obj("Coin", go).AddComponent<CoinManager>();
		Sprite(coin.gameObject, "CoinIcon", "icon_coin_001");
		coin.m_ulbCoin = Label(coin.gameObject, "CoinLabel", "0");
		pm.m_pLevel = lv;
		pm.m_pCoin = coin;
	}

	// ---- CoverPage ----

	static void Cover()
	{
		Sound();
		Obj("CoverScene").AddComponent<CoverScene>();
		Obj("GPGSMng").AddComponent<GPGSMng>();
		Sprite(UiRoot(), "CoverImage", "cover_001");
	}

	// ---- MenuPage ----

	static void MenuPage()
	{
		Sound();
		Obj("StageInfoManager").AddComponent<StageInfoManager>();
		GameObject root = UiRoot();
		PopupManager popups = Obj("PopupManager", root).AddComponent<PopupManager>();
		Hud(root);
		// MenuScene's component is added last, once popups exists. The menu buttons pass menu as
		// their fourth argument, and the banners button passes none.
		GameObject menu = Obj("MenuScene");
		StageButtonMake(root, "01_Stage1", StageButton.BUTTONTYPE.STAGE1, 1);
		StageButtonMake(root, "02_Stage2", StageButton.BUTTONTYPE.STAGE2, 2);
		// Built as STAGE3 with n = 3, so it loads Textures/stage3 and names its children
		// Stage3State, Stage3Coin and Stage3Text.
		StageButtonMake(root, "04_Stage4", StageButton.BUTTONTYPE.STAGE3, 3);
		Button(root, "OptionButton", BT.OPTIONPOPUP, menu);
		Button(root, "PlayerInfoButton", BT.PLAYERINFO, menu);
		Button(root, "BuyCoinButton", BT.COINPLUS, menu);
		Button(root, "NoAdsButton", BT.ADMOBPOPUP, menu);
		Button(root, "BannersButton", BT.ADMOBBANNERS);
		menu.AddComponent<MenuScene>().m_pPopupManager = popups;
	}

	/// <summary>A stage button: its image, the lock/price sprite, the coin icon (hidden) and the text.</summary>
	static void StageButtonMake(GameObject root, string name, StageButton.BUTTONTYPE type, int n)
	{
		GameObject go = Obj(name, root).Tap();
		UITexture image = go.AddComponent<UITexture>();
		image.mainTexture = (Texture)Resources.Load("Textures/stage" + n, typeof(Texture2D));
		StageButton b = go.AddComponent<StageButton>();
		b.m_eStageType = type;
		b.m_utStageImage = image;
		b.m_uspStageStage = Sprite(go, "Stage" + n + "State", "no_001");
		b.m_uspCoinIcon = Sprite(go, "Stage" + n + "Coin", "icon_coin_001");
		// Every stage button starts with its coin icon hidden. Stage 1 also hides its lock/price
		// sprite and its text, so only its image shows.
		b.m_uspCoinIcon.gameObject.SetActive(false);
		b.m_StageText = Label(go, "Stage" + n + "Text", "");
		if (type == StageButton.BUTTONTYPE.STAGE1)
		{
			b.m_uspStageStage.gameObject.SetActive(false);
			b.m_StageText.gameObject.SetActive(false);
		}
	}

	// ---- PlayStage1..3 ----

	static void Play(int stage)
	{
		Sound();
		Obj("StageInfoManager").AddComponent<StageInfoManager>();
		// PlayScene comes before the camera so that its Start waits for MainCameraControl (and the herd).
		GameObject playGo = Obj("PlayScene");
		GameObject camGo = Obj("_Main Camera");
		// The AnimalManager object exists before the UI because RelocationButton targets it; its
		// component is added later with the other managers.
		GameObject amGo = Obj("AnimalManager").At(Tables.FarmOrigin);

		GameObject root = UiRoot();
		PopupManager popups = Obj("PopupManager", root).AddComponent<PopupManager>();
		Hud(root);
		XpCoinEffect fx = Obj("XpCoinEffect", root).AddComponent<XpCoinEffect>();
		fx.m_ulbEffect = Label(fx.gameObject, "EffectLabel", "+0");
		fx.m_ulbEffect.gameObject.SetActive(false);

		GameObject infoGo = Obj("StageInfo", root);
		StageInfo info = infoGo.AddComponent<StageInfo>();
		// FarmName is indexed by the stage number itself, 1 to 3, not by stage - 1.
		info.m_ulbBGText = Label(infoGo, "BGText", Tables.FarmName[stage]);
		info.m_UlbAnimalCount = Label(infoGo, "AnimalCount", "0/0");
		info.m_goArragement = Obj("Arrangement", infoGo);
		Button(info.m_goArragement, "ArrangementXButton", BT.ARRANGEMENTXBUTTON, infoGo);
		Button(info.m_goArragement, "RelocationButton", BT.RELOCATIONBUTTON, amGo);
		// The arrangement panel starts hidden. ArrangementButton on the root targets infoGo, the
		// same object its close button targets.
		info.m_goArragement.SetActive(false);

		GameObject top = Obj("TopMenu", root);
		Button(top, "PauseButton", BT.PLAYPAUSE);
		Button(top, "MenuBackButton", BT.MENUBACK);
		Button(top, "PlayerInfoButton", BT.PLAYERINFO, playGo);
		Button(top, "BuyCoinButton", BT.COINPLUS, playGo);
		GameObject bottom = Obj("BottomMenu", root);
		// ShopButton and CoinEffectButton pass null and a sprite name, and their UISprite is kept:
		// the shop icon goes to PlayScene and the arrangement icon to StageInfo.
		UISprite shopIcon = Button(bottom, "ShopButton", BT.SHOPBUTTON, null, "bttn_shop_001").GetComponent<UISprite>();
		Button(bottom, "UpgradeButton", BT.UPGRADEBUTTON, playGo);
		Button(bottom, "FarmInfoButton", BT.FARMINFOBUTTON);
		info.m_uspArrangementIcon = Button(bottom, "CoinEffectButton", BT.AUTOCOINEFFECTBUTTON, null, "bttn_arrangement_on_001").GetComponent<UISprite>();
		Button(bottom, "RelocationModeButton", BT.RELOCATIONMODE);
		FarmExpansion expansion = Sprite(bottom, "ExpansionIcon", "bttn_expansion_001").gameObject.Tap().AddComponent<FarmExpansion>();
		// The top and bottom bars are what StageInfo gets as m_goModeHide.
		info.m_goModeHide = new GameObject[] { top, bottom };
		Button(root, "ArrangementButton", BT.ARRANGEMENTBUTTON, infoGo);
		CameraIconClick camIcon = Sprite(root, "CameraIcon", "bttn_camera_001").gameObject.Tap().AddComponent<CameraIconClick>();
		camIcon.m_uspThis = camIcon.GetComponent<UISprite>();
		// CameraIconClick's send-message target is the 3D camera object, which gets
		// MainCameraControl below.
		camIcon.m_goSendMessageTarget = camGo;
		GameObject alert = Sprite(root, "AttackAlertIcon", "icon_alert_001").gameObject.Tap();
		alert.AddComponent<AttackAlertIcon>();
		alert.SetActive(false);

		GameObject shopGo = Obj("Shop", root);
		ShopList shop = shopGo.AddComponent<ShopList>();
		shopGo.AddComponent<UISprite>().spriteName = "panel_shop_001";
		Button(shopGo, "ShopXButton", BT.SHOPXBUTTON);
		shop.m_goGrid = Obj("Grid", shopGo);
		// The template stays inactive under the shop; ShopList.CreateScroll copies it into Grid
		// once per animal type.
		shop.m_goShopContent = ShopContentTemplate(shopGo);
		shopGo.SetActive(false);

		GameObject upGo = Obj("UpgradeWindow", root);
		UpgradeWindow upgrade = upGo.AddComponent<UpgradeWindow>();
		upGo.AddComponent<UISprite>().spriteName = "panel_upgrade_001";
		Button(upGo, "UpgradeXButton", BT.UPGRADEXBUTTON, playGo);
		upGo.SetActive(false);

		// the 3D farm: camera, its target, ground, fences
		Camera cam = camGo.AddComponent<Camera>();
		// Camera.main looks for this tag.
		camGo.tag = "MainCamera";
		// Offset (-3.5, 0, 18) from FarmOrigin, two units short of the ground's centre at z + 20.
		GameObject target = Obj("CameraTarget").At(Tables.FarmOrigin + new Vector3(-3.5f, 0f, 18f));
		target.AddComponent<CameraTarget>();
		MainCameraControl control = camGo.AddComponent<MainCameraControl>();
		control.m_cMainCamera = cam;
		control.m_pCameraUI = camIcon;
		SmoothFollow follow = camGo.AddComponent<SmoothFollow>();
		follow.target = target.transform;
		GameObject ground = Obj("Ground").At(Tables.FarmOrigin + new Vector3(0f, 0f, 20f));
		ground.tag = "Ground";
		BoxCollider box = ground.AddComponent<BoxCollider>();
		// With centre y -0.5 and height 1, the box spans local y -1 to 0, so its top face is level
		// with FarmOrigin. It reaches 100 units each way, z -80 to 120 from FarmOrigin.
		box.center = new Vector3(0f, -0.5f, 0f);
		box.size = new Vector3(200f, 1f, 200f);
		GameObject[] fences = new GameObject[4];
		for (int i = 0; i < fences.Length; i++)
			fences[i] = Obj("Fence" + (i + 1)).At(Tables.FarmOrigin);

		// managers
		Tables.SetUpgrades(Obj("UpgradeManager").AddComponent<UpgradeManager>());
		EffectManager effects = Obj("EffectManager").AddComponent<EffectManager>();
		effects.m_goEffect = effectPrefabs;
		effects.m_goObjectShadow = shadowPrefab;
		AnimalManager am = amGo.AddComponent<AnimalManager>();
		am.m_goThis = amGo;
		// SetAnimals must run before the store loop below, which reads am.m_pAnimalData.
		Tables.SetAnimals(am, stage);
		GameObject itemGo = Obj("ItemManager").At(Tables.FarmOrigin);
		ItemManager items = itemGo.AddComponent<ItemManager>();
		items.m_goThis = itemGo;
		Tables.SetItems(items);
		GameObject attackGo = Obj("AttackManager").At(Tables.FarmOrigin);
		AttackManager attack = attackGo.AddComponent<AttackManager>();
		attack.m_goThis = attackGo;
		// The alert icon built above, inactive at start, goes to AttackManager.
		attack.m_goAttackIcon = alert;
		attack.m_pAttackInfo = Tables.Intruders();

		// the store list (placement mode) and its mode switch, both kept across loads
		GameObject guiGo = Obj("MainGUI");
		MainGUI gui = guiGo.AddComponent<MainGUI>();
		gui.m_goStoreList = Obj("StoreList", guiGo);
		// One entry per animal type, named "Store" + type, with the type's icon name plus "_able"
		// as its sprite.
		for (int i = 0; i < am.m_pAnimalData.Length; i++)
		{
			AnimalManager.ANIMALTYPE type = (AnimalManager.ANIMALTYPE)i;
			GameObject entry = Sprite(gui.m_goStoreList, "Store" + type, am.m_pAnimalData[i].m_sIconName + "_able").gameObject.Tap();
			entry.AddComponent<StoreList>().m_eCreateType = type;
		}
		gui.m_goStoreList.SetActive(false);
		GameObject tempGo = Obj("TempUI").Tap();
		tempGo.AddComponent<TempUI>().m_uspModeUI = Sprite(tempGo, "ModeUI", "bttn_rotation_001");

		// PlayScene's component is added last, after every object it references; StageInfo then
		// gets the back reference.
		PlayScene play = playGo.AddComponent<PlayScene>();
		play.m_uspShopIcon = shopIcon;
		play.m_pShop = shop;
		play.m_pStageInfo = info;
		play.m_pPopupManager = popups;
		play.m_pUpgrade = upgrade;
		play.m_goFence = fences;
		play.m_pExpansionIcon = expansion;
		play.m_pCamera = follow;
		info.m_pPlayScene = play;
	}

	/// <summary>The inactive entry ShopList copies per animal type (it names the copies "Shop" + type).</summary>
	static GameObject ShopContentTemplate(GameObject shop)
	{
		// Names and counts start empty or zero; ShopList fills each copy through
		// ShopContent.SetMenuInfo.
		GameObject go = Obj("ShopContent", shop).Tap();
		ShopContent c = go.AddComponent<ShopContent>();
		c.m_uspBG = go.AddComponent<UISprite>();
		c.m_uspBG.spriteName = "panel_able_001";
		c.m_ulbName = Label(go, "ShopName", "");
		c.m_ulbCount = Label(go, "ShopCount", "0");
		c.m_uspAnimalIcon = Sprite(go, "ShopAnimalIcon", "");
		c.m_uspCoinIcon = Sprite(go, "ShopCoinIcon", "icon_coin_001");
		c.m_ulbCoinPrice = Label(go, "ShopPrice", "0");
		return go.Off();
	}
}
