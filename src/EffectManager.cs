/*
 * Holds one scene-wide array of effect prefabs that other scripts fetch by EFFECTTYPE. The first
 * instance to start becomes the shared instance, and any later one destroys its own GameObject.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public enum EFFECTTYPE{
		ANIMALMOVE,
		ANIMALARRAGEMENT,
		ANIMALSELL,
		ATTACKANIMAL1,
		ATTACKANIMAL2,
		ATTACKAPPEARANCE,
		ATTACKDIE,
		ATTACKMOVE,
		DUNGCLICK,
		MUSHROOMCLICK,
		UICLICK,
	};

	private static EffectManager _instance;
	public static EffectManager instance{
		get{
			return _instance;
		}		
	}

	public GameObject[]			m_goEffect;
	public GameObject			m_goObjectShadow;
	// Use this for initialization
	void Start ()
	{
		if(_instance)
			DestroyImmediate(gameObject);
		else
			_instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public GameObject GetEffectType(EFFECTTYPE eType)
	{
		if(m_goEffect == null || m_goEffect.Length <= 0)
		{
			Debug.LogError ("m_goEffect : Error");
		}
		
		// The enum's ordinal is the array index, so the inspector order of m_goEffect must match
		// EFFECTTYPE; for example, DUNGCLICK reads slot 8.
		if(null != m_goEffect[(int)eType])
			return m_goEffect[(int)eType];
		else
			return null;
	}
}
