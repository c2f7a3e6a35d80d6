using UnityEngine;

public class MoreGameLink : MonoBehaviour
{
    public UITexture m_uiImage;
    public string m_sAndroidURL = string.Empty;
    public string m_sIOSURL = string.Empty;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Opens the iOS URL on an iOS device and the Android URL elsewhere.
    /// </summary>
    void OnClick()
    {
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? m_sIOSURL : m_sAndroidURL);
    }
}
