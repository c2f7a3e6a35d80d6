/*
 * Handles a click on a spawned dung or mushroom item. Depending on m_eType, it rewards the player
 * with XP or points and shows a floating reward effect. It then has ItemManager remove the item
 * and restart that item's spawn timer, and plays a short click effect at the item's spot. Reward
 * amounts come from ItemManager's per-item level info, not from this component.
 */
using UnityEngine;

public class ClickItem : MonoBehaviour
{
	private int m_nValue = 10;
	
	public enum ITEMTYPE{
		DUNG,
		MUSHROOM,
	};

	public ITEMTYPE		m_eType;

	public GameObject	m_goThis; 
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Unity calls this when the item's collider is clicked; m_eType, set on the prefab, picks
	/// which reward, delete call and click effect are used.
	/// </summary>
	void OnMouseDown()
	{
		Debug.Log ("OnClick          - " + gameObject.name);

		GameObject 			goTemp = null;
		switch(m_eType)
		{
		case ITEMTYPE.DUNG:
			if(null != PlayerManager.instance)
			{
				PlayerManager.instance.SetXP(ItemManager.instance.m_pDungInfo.m_nGetValue);
				// 파티클 이펙트
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.XPPLUS, ItemManager.instance.m_pDungInfo.m_nGetValue, m_goThis.transform.position);
			}

			if(null != ItemManager.instance)
			{
				ItemManager.instance.DungItemDelete ();
			}
			goTemp = (GameObject)Instantiate (EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.DUNGCLICK));
			break;

		case ITEMTYPE.MUSHROOM:
			if(null != PlayerManager.instance)
			{
				PlayerManager.instance.SetPoint (ItemManager.instance.m_pMushroomInfo.m_nGetValue);
				// 파티클 이펙트
				XpCoinEffect.instance.SetEffect(XpCoinEffect.EFFECTTYPE.COINPLUS, ItemManager.instance.m_pMushroomInfo.m_nGetValue, m_goThis.transform.position);
			}
			
			if(null != ItemManager.instance)
			{
				ItemManager.instance.MushroomItemDelete ();
			}
			goTemp = (GameObject)Instantiate (EffectManager.instance.GetEffectType(EffectManager.EFFECTTYPE.MUSHROOMCLICK));
			break;
		}

		// The delete calls above only schedule destruction, and Unity carries it out at the end of
		// the frame, so m_goThis still has a valid position here; the effect is raised 0.1 above
		// it and destroyed after 3 seconds.
		goTemp.transform.localPosition = m_goThis.transform.position;
		goTemp.transform.localPosition = new Vector3 (goTemp.transform.localPosition.x, goTemp.transform.localPosition.y + .1f, goTemp.transform.localPosition.z);
		DestroyObject(goTemp, 3.0f);
	}

	void OnGUI()
	{

	}
}
