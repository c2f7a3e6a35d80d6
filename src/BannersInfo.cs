using UnityEngine;

/// <summary>
/// One banner of the more-games popup: its image and store links.
/// </summary>
[System.Serializable]
public class BannersInfo
{
    public Texture m_tImage;
    public string m_sAndroidURL;
    public string m_sIOSURL;
}
