using UnityEngine;

/// <summary>
/// #Script Name : ButtonClick.cs
/// 기능 : 버튼에클릭 타입을 넣으면 해당 스크립트 실행
/// </summary>
public class ButtonClick : MonoBehaviour {
	/// <summary>
	/// Unity stores this enum on each button as its integer value, so adding or reordering members
	/// shifts the type already set on existing buttons. Some values are also passed on to receivers
	/// as arguments.
	/// </summary>
	public enum BUTTONTYPE
	{
		DISPOSEOK = 0,			//배치완료
		DISPOSECANCLE,			//배치취소
		ANIMALMOVE,				//동물이동
		ANIMALINFO,				//동물정보보기
		SHOPBUTTON,				//메인화면 상점버튼
		ARRANGEMENTBUTTON,		//상점 게임방식 설명
		ARRANGEMENTXBUTTON,		//상점 게임방식 설명 X버튼
		POPUPXBUTTON,			//팝업창 크로즈 버튼
		OPTIONPOPUP,			//메뉴 팝업
		ADMOBPOPUP,				//광고제거 팝업
		ADMOBYES,				//광고 제거 확정
		COINCHECKNO,			//코인 충전 OFF
		COINCHECKYES,			//코인 충전 ON
		COINPLUS,				//코인 충전 팝업
		BONUSCOINGET,			//보너스 코인 받기버튼
		STAGECANCEL,			//스테이지 선택 X버튼
		STAGEOPEN,				//스테이지 선택 버튼 확정
		PLAYERINFO,				//플레이어 정보 버튼
		PAUSEDPLAY,				//일시정지 이어하기
		PAUSEDMENU,				//일시정지 메뉴
		PAUSEDEXIT,				//일시정지 그만하기
		LEVELUPGET,				//레벸업 보상 받기
		ANIMALSELL,				//동물 판매
		PLAYPAUSE,				//일시정지 버튼
		SHOPXBUTTON,			//상점 크로즈 버튼
		MENUBACK,				//메인화면 뒤로가기
		ADMOBBANNERS,			//광고제거보상 팝업중 광고제거 푸시
		ADMOBBANNERS1,			//광고제거보상 팝업 크로즈
		ADMOBBANNERS2,			//광고제거보상 팝업 크로즈
		ADMOBBANNERS3,			//광고제거보상 팝업 크로즈
		QUIT,					//게임 종료 팝업 크로즈
		UPGRADEBUTTON,			//업그레이드 버튼
		UPGRADEXBUTTON,			//업그레이드 크로즈
		UPGRADEADMOBBUTTON,		//업그레이드 어드몹 시청후 업
		NEEDMORFREECOIN,		//무료코인 추가 소모 버튼
		NEEDMOREPURCHASE,		//코인 추가 소모 버튼
		UNITYADS,				//유니티 광고창 Ok,Skip
		AUTOCOINEFFECTBUTTON,	//메인화면 코인이펙트 연출 생략버튼
		RELOCATIONBUTTON,		//동물 재배치
		POPUPUPGRADEBUTTON,		//업그레이드 버튼 (설명창)
		POPUPRELOCATION,		//재배치 버튼 (설명창)
		FARMINFOBUTTON,			//농장정보버튼
		RELOCATIONMODE,			//배치 모드
	}
	/// <summary> 버튼 타입 </summary>
	public BUTTONTYPE m_eButtonType;
	/// <summary> 전달할 대상 </summary>
	public GameObject m_goSendMessageTarget;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called when [click].
	/// </summary>
	void OnClick()
	{
		//사운드가 없으면 효과음 생략
		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			// The click sound plays before the switch, so it is heard even when a case below
			// returns early.
			Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.BUTTONCLICK);
		}

		GameObject aniMng = null;
		AnimalManager aniM = null;
		switch(m_eButtonType)
		{
		// Both dispose buttons share one handler, and the real type is passed so AnimalManager can
		// tell confirm from cancel.
		case BUTTONTYPE.DISPOSEOK:
			//동물 배치 완료
		case BUTTONTYPE.DISPOSECANCLE:
			//동물 배치 취소
			aniMng = GameObject.Find("AnimalManager");
			// Return is the same as break here, because nothing runs after the switch.
			if(null == aniMng)
				return;
			if(null == aniMng.GetComponent<AnimalManager>())
				return;
			aniM = aniMng.GetComponent<AnimalManager>();
			aniM.DisposePopupMessage(m_eButtonType);
			break;
		// Move and info share one handler too, and the receiver tells them apart by the type it is
		// given.
		case BUTTONTYPE.ANIMALMOVE:
			//동물 이동 
		case BUTTONTYPE.ANIMALINFO:
			//동물 정보보기
			aniMng = GameObject.Find("AnimalManager");
			if(null == aniMng)
				return;
			if(null == aniMng.GetComponent<AnimalManager>())
				return;
			aniM = aniMng.GetComponent<AnimalManager>();
			aniM.AnimalPopupDelete(m_eButtonType);
			break;
		case BUTTONTYPE.SHOPBUTTON:
			//상점 열기
			if( null != PlayScene.instance)
				PlayScene.instance.SetShopActive(true);
			break;
		case BUTTONTYPE.ARRANGEMENTBUTTON:
			//메인 상점게임방식 설명 열기
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickArrangeButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ARRANGEMENTXBUTTON:
			//메인 상점게임방식 설명 닫기
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickArrangeXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;  
		case BUTTONTYPE.POPUPXBUTTON:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.OPTIONPOPUP:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("PopupButton",PopupManager.POPUPTYPE.OPTION);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ADMOBPOPUP:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("PopupButton",PopupManager.POPUPTYPE.NOADMOB);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ADMOBYES:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickAdMobYes");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		// Yes and no send the same message, and the receiver tells them apart by the enum
		// argument.
		case BUTTONTYPE.COINCHECKNO:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickCoinCheckButton",this.m_eButtonType);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.COINCHECKYES:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickCoinCheckButton",this.m_eButtonType);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.COINPLUS:
			// The target is only checked here and never sent a message. The popup opens only when
			// a target is assigned.
			if(null != this.m_goSendMessageTarget)
			{
				if(null == PopupManager.instance)
				{
					Debug.LogError("PopupManager.instance : Null");
					return;
				}

				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
			}
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.BONUSCOINGET:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickCoinBonusGet");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		// Cancel and open share one message, and the enum argument tells the receiver which one
		// was pressed.
		case BUTTONTYPE.STAGECANCEL:
		case BUTTONTYPE.STAGEOPEN:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickStageOpenButton",this.m_eButtonType);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.PLAYERINFO:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("PopupButton",PopupManager.POPUPTYPE.PLAYINFOPOPUP);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.PAUSEDPLAY:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickPausedPopup",this.m_eButtonType);
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.PAUSEDEXIT:
			if(null != PopupManager.instance)
				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.OPTION);
			else
				Debug.Log("PopupManager.instance : NULL");
			break;
		case BUTTONTYPE.PAUSEDMENU:
			if(null != PopupManager.instance)
				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
			else
				Debug.Log("PopupManager.instance : NULL");
			break;
		case BUTTONTYPE.LEVELUPGET:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickLevelUpGet");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ANIMALSELL:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickAnimalSell");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.PLAYPAUSE:
			if(null != PlayScene.instance)
				PlayScene.instance.m_pPopupManager.SetPopupType(PopupManager.POPUPTYPE.PLAYPAUSED);
			break;
		case BUTTONTYPE.SHOPXBUTTON:
			if(null != PlayScene.instance)
				PlayScene.instance.SetShopActive(false);
			break;
		// Returns while the play scene is still loading. Otherwise the field's animal state is
		// saved before the menu scene load is requested.
		case BUTTONTYPE.MENUBACK:
			//게임 화면으로 이동
			//필드 정보 저장
			if(null != StageInfoManager.instance)
			{
				//로딩 완료 상태에서만 이동가능하게
				if(false == PlayScene.instance.m_bInitLoadCheck)
					return;
				StageInfoManager.instance.SaveStageAnimalInfo();
				// The menu is no play stage, so nothing there saves over this stage's herd.
				StageInfoManager.instance.m_eStageLevelType = StageInfoManager.STAGELEVEL.COVERMENU;
				Application.LoadLevel("MenuPage");
				GoogleAnalytics.instance.LogScreen("MenuPage");
			}
			else
			{
				Debug.LogError("StageInfoManager.instance : Null");
			}
			break;
		// If PopupManager is missing this returns before the shop is touched, so the shop stays as
		// it was.
		case BUTTONTYPE.ADMOBBANNERS:
			
			//광고 제거버튼 오픈
			if(null == PopupManager.instance)
			{
				Debug.LogError("PopupManager.instance : Null");
				return;
			}
			//상점 활성화 였을경우 끄기
			if(null != PlayScene.instance && null != PlayScene.instance.m_pShop)
				PlayScene.instance.SetShopActive(false);
			// The shop is closed first, so the banner popup opens with the shop already shut.
			PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.BANNERSPOPUP);
			break;
		// These three types and QUIT all send ClickXButton, so the target decides what closes.
		case BUTTONTYPE.ADMOBBANNERS1:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ADMOBBANNERS2:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.ADMOBBANNERS3:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.QUIT:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.UPGRADEBUTTON:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("UpgradeButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.UPGRADEXBUTTON:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("UpgradeXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.UPGRADEADMOBBUTTON:
			Debug.Log("ADMOB");
			
			break;
		case BUTTONTYPE.NEEDMORFREECOIN:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickNeedMoreFreeCoin");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		case BUTTONTYPE.NEEDMOREPURCHASE:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickNeedMorePurchase");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			break;
		// The ad close runs even when no target is assigned, as long as Soundmanager exists.
		case BUTTONTYPE.UNITYADS:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickXButton");
			else
				Debug.Log("m_goSendMessageTarget NULL");
			if(null != Soundmanager.instance)
			{
				Debug.Log("BUTTONTYPE.UNITYADS");
				Soundmanager.instance.m_pAds.AdsButtonClick();
			}
			
			break;
		case BUTTONTYPE.AUTOCOINEFFECTBUTTON:
			if(null != PlayScene.instance)
			{
				if(null != PlayScene.instance.m_pStageInfo)
				{
					
					// Turns the play-time coin effect off or on.
					PlayScene.instance.m_pStageInfo.AutoCoinButton();
				}
				else
					Debug.LogError("PlayScene.instance.m_pStageInfo : Null");
			}
			else
				Debug.LogError("PlayScene.instance : Null");
			
			break;
		case BUTTONTYPE.RELOCATIONBUTTON:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("AnimalRelocation");
			else
				Debug.LogError("m_goSendMessageTarget : Null");
			
			break;
		case BUTTONTYPE.POPUPUPGRADEBUTTON:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickPopupUpgrade");
			else
				Debug.LogError("m_goSendMessageTarget : Null");
			break;
		case BUTTONTYPE.POPUPRELOCATION:
			if(null != this.m_goSendMessageTarget)
				this.m_goSendMessageTarget.SendMessage("ClickPopupReLocation");
			else
				Debug.LogError("m_goSendMessageTarget : Null");
			break;
		case BUTTONTYPE.FARMINFOBUTTON:
			if(null == PopupManager.instance)
				Debug.LogError("PopupManager.instance : Null");
			else
				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.FARMINFO);

			break;
		// The shop is closed and popups are removed before the camera mode switches to DISPOSE.
		// MainCameraControl ignores all touch input while the shop is active.
		case BUTTONTYPE.RELOCATIONMODE:
			if( null == PlayScene.instance)
				Debug.LogError("PlayScene.instance : Null");
			else
			{
				PlayScene.instance.SetShopActive(false);
				PlayScene.instance.PopupDestory();
				PlayScene.instance.m_pStageInfo.SetCameraMode(MainCameraControl.CONTROLTYPE.DISPOSE);
			}
			break;
		}
	}
}
