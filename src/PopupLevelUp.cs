/*
 * Grants the level-up reward once, when the popup starts. It reads the player level, maps it to a
 * coin amount, shows both values and credits the coins through PlayerManager.SetPoint.
 */
using UnityEngine;

public class PopupLevelUp : MonoBehaviour 
{
	public UILabel m_ulbLevel;
	public UILabel m_ulbCoin;
	
	private int m_nLevel;
	private int m_nCoin;
	
	// Use this for initialization
	void Start () 
	{
		SetPopup();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void SetPopup()
	{
		if(null != PlayerManager.instance)
		{
			m_nLevel = PlayerManager.instance.m_nLevel;
			
			// Levels 1 to 21 give 50 × (level − 1), so level 5 gives 200; levels 22 and 23 stay at
			// 1000. Any other level leaves m_nCoin at its previous value, which is 0 on a new
			// component.
			switch(m_nLevel)
			{
			case 1:	m_nCoin = 0;	break;
			case 2:	m_nCoin = 50;	break;
			case 3:	m_nCoin = 100;	break;
			case 4:	m_nCoin = 150;	break;
			case 5:	m_nCoin = 200;	break;
			case 6:	m_nCoin = 250;	break;
			case 7:	m_nCoin = 300;	break;
			case 8:	m_nCoin = 350;	break;
			case 9:	m_nCoin = 400;	break;
			case 10:	m_nCoin = 450;	break;
			case 11:	m_nCoin = 500;	break;
			case 12:	m_nCoin = 550;	break;
			case 13:	m_nCoin = 600;	break;
			case 14:	m_nCoin = 650;	break;
			case 15:	m_nCoin = 700;	break;
			case 16:	m_nCoin = 750;	break;
			case 17:	m_nCoin = 800;	break;
			case 18:	m_nCoin = 850;	break;
			case 19:	m_nCoin = 900;	break;
			case 20:	m_nCoin = 950;	break;
			case 21:	m_nCoin = 1000;	break;
			case 22:	m_nCoin = 1000;	break;
			case 23:	m_nCoin = 1000;	break;
			}
			m_ulbLevel.text = m_nLevel.ToString();
			m_ulbCoin.text = m_nCoin.ToString();
			
			// Coins are credited as the popup starts, before the player closes it.
			PlayerManager.instance.SetPoint(m_nCoin);
		}
		else
		{
			Debug.LogError("PlayerManager.instance : Null");
		}
	}
}
