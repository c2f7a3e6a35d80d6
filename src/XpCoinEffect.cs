using UnityEngine;

/// <summary>
/// Shows a gained or spent amount ("+10", "-5") as a label over a world position for a short time.
/// </summary>
public class XpCoinEffect : MonoBehaviour
{
	private static XpCoinEffect _instance;
	public static XpCoinEffect instance
	{
		get {return _instance;}
	}

	public enum EFFECTTYPE
	{
		XPPLUS,
		COINPLUS,
		COINMINUS,
	}

	// Copied for each effect.
	public UILabel m_ulbEffect;
	public float m_fShowTime = 1f;

	void Start ()
	{
		if(_instance)
			DestroyImmediate(gameObject);
		else
			_instance = this;
	}

	public void SetEffect(EFFECTTYPE eType, int nValue, Vector3 vPosition)
	{
		UILabel label = ((GameObject)Instantiate(m_ulbEffect.gameObject)).GetComponent<UILabel>();
		label.name = eType.ToString();
		label.transform.parent = transform;
		label.gameObject.SetActive(true);
		label.text = (EFFECTTYPE.COINMINUS == eType ? "-" : "+") + nValue.ToString();

		// Viewport 0..1 centred on the UI origin, as the animal state marker does.
		if(null != MainCameraControl.instance)
		{
			Vector3 pos = MainCameraControl.instance.m_cMainCamera.WorldToViewportPoint(vPosition);
			label.transform.localPosition = new Vector3((pos.x - 0.5f) * Screen.width, (pos.y - 0.5f) * Screen.height, 0f);
		}
		Destroy(label.gameObject, m_fShowTime);
	}
}
