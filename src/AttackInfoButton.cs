using UnityEngine;

/// <summary>
/// NGUI button; its own object name identifies which animal's info to open.
/// </summary>
public class AttackInfoButton : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()        
    {
        Debug.Log("This : " + name);

        if (null == AnimalManager.instance)
        {
            Debug.LogError("AnimalManager.instance : Null");
            return;
        }

        AnimalManager.instance.AnimalInfoBuutonClick(name);
        
    }
}
