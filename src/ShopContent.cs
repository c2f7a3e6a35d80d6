/*
 * A shop entry that fills its icon, name, price and count from SetMenuInfo and then buys an animal
 * on release. SetMenuInfo compares the player's level with the entry's limit level and picks one
 * of three layouts: buyable, the 99999 special case, or locked. The layout also sets m_eSellType,
 * which gates OnPress. OnPress stores the entry's world y on press and again on release. A buy
 * through AnimalManager happens only when both y values match and the player has enough points.
 */
using UnityEngine;

public class ShopContent : MonoBehaviour 
{
	/// <summary>
	/// NOTSELL makes OnPress return at once, so locked entries ignore presses entirely.
	/// </summary>
	public enum SELLTYPE
	{
		SELL = 0,
		NOTSELL,
	}

	private StageInfoManager.STAGELEVEL m_eStageType = StageInfoManager.STAGELEVEL.STAGELEVEL1;

	public UISprite m_uspBG = null;
	public UILabel m_ulbCount = null;
	public UILabel m_ulbName = null;
	public UISprite m_uspAnimalIcon = null;
	public UISprite m_uspCoinIcon = null;
	public UILabel m_ulbCoinPrice = null;

	private Dispose m_pDispose = null;
	public bool m_bPressCheck = false;
	private AnimalManager.ANIMALTYPE m_eAnimalType;
	private SELLTYPE m_eSellType = SELLTYPE.SELL;
	private int m_nBuyPrice = 0;
	/// <summary>
	/// World y of this entry at press and at release; if the entry moved vertically in between, the
	/// release buys nothing.
	/// </summary>
	private float m_fDownYPos = 0f;
	private float m_fUpYPos = 0f;

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Does nothing when PlayerManager.instance is null, leaving the widgets as they were.
	/// </summary>
	public void SetMenuInfo(	StageInfoManager.STAGELEVEL eStageType, 
								AnimalManager.ANIMALTYPE eAnimalType, 
								string sAnimalIconName, 
								string sAnimalName, 
								int nPrice, 
								int nLimitLevel, 
								int nAnimalCount)
	{
		m_eStageType = StageInfoManager.STAGELEVEL.STAGELEVEL1;
		m_eAnimalType = eAnimalType;

		switch (eStageType)
		{
		case StageInfoManager.STAGELEVEL.STAGELEVEL1 :
			break;
		case StageInfoManager.STAGELEVEL.STAGELEVEL2 :
			break;
		case StageInfoManager.STAGELEVEL.STAGELEVEL3 :

			break;
		}

		if (null != PlayerManager.instance)
		{
			if (PlayerManager.instance.m_nLevel >= nLimitLevel)
			{
				// Buyable layout: the player's level is at least nLimitLevel, so the price is
				// shown and stored as m_nBuyPrice for OnPress.
				m_uspAnimalIcon.spriteName = sAnimalIconName + "_able";
				m_ulbName.text = sAnimalName;
				m_ulbCoinPrice.text = nPrice.ToString();
				m_nBuyPrice = nPrice;
				m_ulbCoinPrice.color = Color.white;
				m_ulbCoinPrice.AssumeNaturalSize();
				
				// Puts the coin icon left of the price text: x = price x - lineWidth - 7, so a
				// label at x 100 with lineWidth 40 puts the icon at 53.
				m_uspCoinIcon.transform.localPosition = new Vector3(m_ulbCoinPrice.transform.localPosition.x - m_ulbCoinPrice.lineWidth - 7f,
																	m_uspCoinIcon.transform.localPosition.y,
																	m_uspCoinIcon.transform.localPosition.z);

				m_eSellType = SELLTYPE.SELL;
				m_ulbCount.text = nAnimalCount.ToString();
			}
			else if (99999 == nLimitLevel)
			{
				// Shows a name chosen by stage instead of sAnimalName, and hides the price, count
				// and coin icon.
				m_uspAnimalIcon.spriteName = sAnimalIconName + "_unable";
				switch (eStageType)
				{
				case StageInfoManager.STAGELEVEL.STAGELEVEL1 :
					m_ulbName.text = "SPECIAL DUCK";
					break;
				
				case StageInfoManager.STAGELEVEL.STAGELEVEL2 :
					m_ulbName.text = "SPECIAL GOOSE";
						break;
				
				case StageInfoManager.STAGELEVEL.STAGELEVEL3 :
					m_ulbName.text = "SPECIAL OSTRICH";
					break;
				}

				m_uspBG.spriteName = "panel_unable_001";

				m_uspCoinIcon.gameObject.SetActive(false);
				m_ulbCount.gameObject.SetActive(false);
				m_ulbCoinPrice.color = Color.white;
				m_ulbCoinPrice.gameObject.SetActive(false);
				m_eSellType = SELLTYPE.NOTSELL;
			}
			else
			{
				// Locked layout: the price label is reused to show the required level in red, e.g.
				// nLimitLevel 5 gives "REACH LEVEL 5".
				m_uspAnimalIcon.spriteName = sAnimalIconName + "_unable";
				m_ulbName.text = sAnimalName;
				m_uspBG.spriteName = "panel_unable_001";

				m_uspCoinIcon.gameObject.SetActive(false);
				m_ulbCount.gameObject.SetActive(false);
				m_ulbCoinPrice.text = "REACH LEVEL " + nLimitLevel.ToString();
				m_ulbCoinPrice.color = Color.red;
				m_eSellType = SELLTYPE.NOTSELL;
			}
		}
	}

	void OnClick()
	{
	}

	/// <summary>
	/// The shop is closed on every release of a sellable entry, before the point check, so a short
	/// balance opens the COINCHECK popup with the shop already closed.
	/// </summary>
	void OnPress(bool bPressed)
	{
		if (m_eSellType == SELLTYPE.NOTSELL)
			return;

		m_bPressCheck = bPressed;

		if (bPressed == false)
		{
			m_fUpYPos = transform.position.y;
			PlayScene.instance.SetShopActive(false);

			if (PlayerManager.instance.m_nPlayerPoint < m_nBuyPrice)
			{
				PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
			}
			else
			{
				// Exact float comparison: any vertical movement between press and release cancels
				// the purchase.
				if (m_fDownYPos == m_fUpYPos)
				{
					// The price is set on AnimalManager before AddAnimal runs, so it is in place
					// during that call.
					AnimalManager.instance.m_nBuyAnimalPrice = m_nBuyPrice;
					AnimalManager.instance.AddAnimal(m_eAnimalType);

					// If a target is held, its local y is reset to 0 and the reference dropped.
					if (null != m_pDispose)
					{
						m_pDispose.transform.localPosition = new Vector3(m_pDispose.transform.localPosition.x,
																		0f,
																		m_pDispose.transform.localPosition.z);
						m_pDispose = null;
					}
				}
			}
		}
		else if (bPressed == true)
		{
			m_fDownYPos = transform.position.y;
		}
	}

	void OnDrag()
	{
	}
}
