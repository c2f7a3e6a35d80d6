using UnityEngine;

/// <summary>
/// NGUI icon that forwards taps to AttackManager.
/// </summary>
public class AttackAlertIcon : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (null == AttackManager.instance)
        {
            Debug.LogError("AttackManager.instance : Null");
            return;
        }

        AttackManager.instance.AlertIconClick();
    }
}
