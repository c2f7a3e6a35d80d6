/*
 * Switches the stage HUD between the CAMERA and DISPOSE control modes kept on
 * MainCameraControl.instance. SetCameraMode writes the shared mode first. It then shows or hides
 * the arrangement object, toggles AnimalManager state and flips every m_goModeHide object. The
 * button handlers call it and additionally toggle ItemManager items and AnimalManager UI.
 * AutoCoinButton flips a flag, using the icon's sprite name as its state.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour 
{
	public UILabel m_ulbBGText = null;
	public UISprite m_uspArrangementIcon = null;
	/// <summary>
	/// Shown only in DISPOSE mode.
	/// </summary>
	public GameObject m_goArragement = null;
	public UILabel m_UlbAnimalCount = null;
	public PlayScene m_pPlayScene = null;
	/// <summary>
	/// Set only by AutoCoinButton, kept in step with the arrangement icon sprite.
	/// </summary>
	public bool m_bCoinEffectCheck = true;
	/// <summary>
	/// Shown in CAMERA mode and hidden in DISPOSE mode.
	/// </summary>
	public GameObject[] m_goModeHide = null;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// A null AnimalManager ends the call after the arrangement object is toggled, leaving
	/// m_goModeHide unchanged. A null or empty array only logs an error.
	/// </summary>
	public void SetCameraMode(MainCameraControl.CONTROLTYPE eType)
	{
		MainCameraControl.instance.m_eControlType = eType;

		switch (MainCameraControl.instance.m_eControlType)
		{
		case MainCameraControl.CONTROLTYPE.CAMERA :
			m_goArragement.SetActive(false);

			if (null == AnimalManager.instance)
			{
				Debug.LogError("AnimalManager.instance : Null");
				return;
			}

			AnimalManager.instance.SetStateActive(true);

			if (null != m_goModeHide)
			{
				if (m_goModeHide.Length > 0)
				{
					for (int i = 0; i < m_goModeHide.Length; i++)
					{
						m_goModeHide[i].SetActive(true);
					}
				}
				else
				{
					Debug.LogError("(m_goModeHide.Length : " + m_goModeHide.Length);
				}
			}
			else
			{
				Debug.LogError("m_goModeHide : Null");
			}

			break;
		case MainCameraControl.CONTROLTYPE.DISPOSE :
			m_goArragement.SetActive(true);

			if (null == AnimalManager.instance)
			{
				Debug.LogError("AnimalManager.instance : Null");
				return;
			}

			AnimalManager.instance.SetStateActive(false);

			if (null != m_goModeHide)
			{
				if (m_goModeHide.Length > 0)
				{
					for (int i = 0; i < m_goModeHide.Length; i++)
					{
						m_goModeHide[i].SetActive(false);
					}
				}
				else
				{
					Debug.LogError("(m_goModeHide.Length : " + m_goModeHide.Length);
				}
			}
			else
			{
				Debug.LogError("m_goModeHide : Null");
			}

			break;
		}
	}

	/// <summary>
	/// Flips to the opposite mode; in DISPOSE, items and animal UI are hidden, and they are shown
	/// again on return to CAMERA.
	/// </summary>
	void ClickArrangeButton()
	{
		switch (MainCameraControl.instance.m_eControlType)
		{
		case MainCameraControl.CONTROLTYPE.CAMERA :
			SetCameraMode(MainCameraControl.CONTROLTYPE.DISPOSE);
			if (null != ItemManager.instance)
			{
				ItemManager.instance.ItemsActive(false);
			}

			if (null != AnimalManager.instance)
			{
				AnimalManager.instance.SetAnimalUI(false);
			}
			break;
		case MainCameraControl.CONTROLTYPE.DISPOSE :
			SetCameraMode(MainCameraControl.CONTROLTYPE.CAMERA);
			if (null != ItemManager.instance)
			{
				ItemManager.instance.ItemsActive(true);
			}
			if (null != AnimalManager.instance)
			{
				AnimalManager.instance.SetAnimalUI(true);
			}
			break;
		}
	}

	/// <summary>
	/// Enters DISPOSE but, unlike ClickArrangeButton, leaves items and animal UI as they were.
	/// </summary>
	void ClickShopButton()
	{
		SetCameraMode(MainCameraControl.CONTROLTYPE.DISPOSE);
	}

	/// <summary>
	/// Returns to CAMERA from any mode and restores items and animal UI.
	/// </summary>
	void ClickArrangeXButton()
	{
		SetCameraMode(MainCameraControl.CONTROLTYPE.CAMERA);
		if (null != ItemManager.instance)
		{
			ItemManager.instance.ItemsActive(true);
		}
		if (null != AnimalManager.instance)
		{
			AnimalManager.instance.SetAnimalUI(true);
		}
	}

	/// <summary>
	/// The sprite name is the only state here; a name matching neither value changes nothing.
	/// </summary>
	public void AutoCoinButton()
	{
		if ("bttn_arrangement_off_001" == m_uspArrangementIcon.spriteName)
		{
			m_bCoinEffectCheck = true;
			m_uspArrangementIcon.spriteName = "bttn_arrangement_on_001";
		}
		else if ("bttn_arrangement_on_001" == m_uspArrangementIcon.spriteName)
		{
			m_bCoinEffectCheck = false;
			m_uspArrangementIcon.spriteName = "bttn_arrangement_off_001";
		}
	}
}
