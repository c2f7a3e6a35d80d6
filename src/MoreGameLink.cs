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
    /// This always opens the Android URL on every platform; the iOS URL is stored but never read.
    /// </summary>
    void OnClick()
    {
        Application.OpenURL(m_sAndroidURL);
    }
}
