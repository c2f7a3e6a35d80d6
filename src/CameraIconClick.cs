using UnityEngine;

public class CameraIconClick : MonoBehaviour {

	public UISprite m_uspThis;
	public GameObject m_goSendMessageTarget;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called when [click].
	/// </summary>
	void OnClick()
	{
		// The target must be assigned and must have a ChangeCameraState method. By default
		// SendMessage reports an error when nothing receives it.
		m_goSendMessageTarget.SendMessage("ChangeCameraState");
	}
}
