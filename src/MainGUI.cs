using UnityEngine;

public class MainGUI : MonoBehaviour
{
	private static MainGUI _instance;
	public static MainGUI instance{
		get{
			return _instance;
		}		
	}
    
	public GameObject m_goStoreList;

	// Use this for initialization
	void Start ()
	{
		// The first instance survives scene loads; later copies destroy themselves.
		if(_instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
