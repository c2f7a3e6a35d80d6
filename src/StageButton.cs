/*
 * Drives one stage button on the menu. SetStageCheck reads the saved unlock flag and the player
 * level. A stage that isn't open shows a lock with a level goal or a price. An open stage hides
 * that sprite and shows a saved animal count. OnClick uses the sprite's state to choose an action:
 * enter the stage, do nothing when locked, or open the purchase popup. The clicked stage is
 * recorded in StageInfoManager so the popup can price it. The setup waits for PlayerManager,
 * checking every 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class StageButton : MonoBehaviour 
{
	public enum BUTTONTYPE
	{
		STAGE1,
		STAGE2,
		STAGE3,
		STAGE4
	};
	public BUTTONTYPE m_eStageType;
	
	public UITexture m_utStageImage;
	public UISprite m_uspStageStage;
	public UISprite m_uspCoinIcon;
	public UILabel m_StageText;
	
	void Start () 
	{
		SetStageCheck();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetStageCheck()
	{
		if(!PlayerManagerInstanceCheck())	return;
		
		int nPlayerLevel = PlayerManager.instance.m_nLevel;
		
		// STAGE1 and STAGE4 have no case, so their buttons keep their scene setup.
		switch(m_eStageType)
		{
		case BUTTONTYPE.STAGE2:
			int nOpenStage2 = PlayerManager.instance.GetPrefs("StageOpen2");
			
			// A saved value of 0 means the stage isn't open. Below level 7 the button shows the
			// lock; at level 7 or above it shows "no_001" with the 2000 price. For example, a
			// level 6 player sees "Reach Level 7".
			if(0 == nOpenStage2)
			{
				m_uspStageStage.spriteName = "no_001";
				
				if(nPlayerLevel < 7)
				{
					m_StageText.gameObject.SetActive(true);
					m_uspStageStage.spriteName = "lock_001";
					m_StageText.text = "Reach Level 7";
				}
				else
				{
					m_uspCoinIcon.gameObject.SetActive(true);
					m_StageText.gameObject.SetActive(true);
					m_StageText.text = "2000";
				}
				
				// Resizes the sprite to the native size of whichever sprite was just chosen.
				m_uspStageStage.MakePixelPerfect();
			}
			else
			{	
				m_uspStageStage.gameObject.SetActive(false);
				m_uspCoinIcon.gameObject.SetActive(false);
				
				// With no saved count the label shows 1.
				if(PlayerPrefs.HasKey("STAGELEVEL2AnimalCount"))
				{
					m_StageText.text = PlayerPrefs.GetInt("STAGELEVEL2AnimalCount").ToString();
				}
				else
				{
					m_StageText.text = "1";
				}
			}
			break;
		case BUTTONTYPE.STAGE3:
			int nOpenStage3 = PlayerManager.instance.GetPrefs("StageOpen3");
			
			if(0 == nOpenStage3)
			{
				m_uspStageStage.spriteName = "no_001";
				
				// Same rule as stage 2, with a threshold of 11 and a price of 5000.
				if(nPlayerLevel < 11)
				{
					m_StageText.gameObject.SetActive(true);
					m_uspStageStage.spriteName = "lock_001";
					m_StageText.text = "Reach Level 11";
				}
				else
				{
					m_uspCoinIcon.gameObject.SetActive(true);
					m_StageText.gameObject.SetActive(true);
					m_StageText.text = "5000";
				}
				
				m_uspStageStage.MakePixelPerfect();
			}
			else
			{	
				m_uspStageStage.gameObject.SetActive(false);
				m_uspCoinIcon.gameObject.SetActive(false);
				
				if(PlayerPrefs.HasKey("STAGELEVEL3AnimalCount"))
				{
					m_StageText.text = PlayerPrefs.GetInt("STAGELEVEL3AnimalCount").ToString();
				}
				else
				{
					m_StageText.text = "1";
				}
			}
			break;
		}
	}
	
	private void OnClick()
	{
		if(null != StageInfoManager.instance)
		{
			// The stage is stored before anything else, so PopupManager's OPENSTAGEPOPUP case can
			// choose the title and price for this button.
			StageInfoManager.instance.m_eOpenClickStageType = m_eStageType;
		}
		else
		{
			Debug.LogError("StageInfoManager.instance : Null");
		}
		
		if(null == PlayerManager.instance)	{	Debug.LogError("StageInfoManager Null");	return;		}
		
		if(null == Soundmanager.instance)
		{
			Debug.LogError("Soundmanager.instance : Null");
		}
		else
		{
			Soundmanager.instance.EffectSoundPlay(Soundmanager.EFFECTSOUND.BUTTONCLICK);
		}
		
		switch(m_eStageType)
		{
		case BUTTONTYPE.STAGE1:
			// The stage level type is set before LoadLevel and LoadStageAnimalInfo are called.
			StageInfoManager.instance.m_eStageLevelType = StageInfoManager.STAGELEVEL.STAGELEVEL1;
		
			Application.LoadLevel("PlayStage1");
			
	        StageInfoManager.instance.LoadStageAnimalInfo();
			GoogleAnalytics.instance.LogScreen("PlayStage1");
			break;
		case BUTTONTYPE.STAGE2:
			// SetStageCheck hides the sprite only for opened stages, so an inactive sprite means
			// enter the stage; the return skips the sprite-name checks.
			if(!m_uspStageStage.gameObject.active)
			{
				StageInfoManager.instance.m_eStageLevelType = StageInfoManager.STAGELEVEL.STAGELEVEL2;
				
				Application.LoadLevel("PlayStage2");
				
	        	StageInfoManager.instance.LoadStageAnimalInfo();
				GoogleAnalytics.instance.LogScreen("PlayStage2");
				return;
			}
			
			// "lock_001" means the level is too low, so the click only logs. "no_001" means the
			// stage can be bought, so the purchase popup opens through the menu's PopupManager.
			if("lock_001" == m_uspStageStage.spriteName)
			{
				Debug.Log("Lock");
			}
			else if("no_001" == m_uspStageStage.spriteName)
			{
				Debug.Log("NO");
				if(null != MenuScene.instance)
				{
					MenuScene.instance.m_pPopupManager.SetPopupType(PopupManager.POPUPTYPE.OPENSTAGEPOPUP);
				}
			}
			break;
		case BUTTONTYPE.STAGE3:
			if(!m_uspStageStage.gameObject.active)
			{
				StageInfoManager.instance.m_eStageLevelType = StageInfoManager.STAGELEVEL.STAGELEVEL3;
				
				Application.LoadLevel("PlayStage3");
				
	        	StageInfoManager.instance.LoadStageAnimalInfo();
				GoogleAnalytics.instance.LogScreen("PlayStage3");
				return;
			}
			
			if("lock_001" == m_uspStageStage.spriteName)
			{
				Debug.Log("Lock");
			}
			else if("no_001" == m_uspStageStage.spriteName)
			{
				Debug.Log("NO");
				if(null != MenuScene.instance)
				{
					MenuScene.instance.m_pPopupManager.SetPopupType(PopupManager.POPUPTYPE.OPENSTAGEPOPUP);
				}
			}
			break;
		case BUTTONTYPE.STAGE4:
			break;
		}
	}
	
	/// <summary>
	/// When PlayerManager is missing, SetStageCheck is retried every 0.1 s until it appears.
	/// </summary>
	private bool PlayerManagerInstanceCheck()
	{
		if( null == PlayerManager.instance )
		{
			StartCoroutine(PlayerManagerInstance(0.1f));
			return false;
		}
		return true;
	}
	
	private IEnumerator PlayerManagerInstance(float delay)
	{
		yield return new WaitForSeconds(delay);
		SetStageCheck();
		
	}
}
