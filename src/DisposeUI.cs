/*
 * Keeps the placement marker over an animal. Start finds the world and UI cameras by object name
 * and picks the AnimalManager child whose name, prefixed with DisposeUI, equals this object's
 * name. Move must be called with a world point to reposition the marker.
 */
using UnityEngine;

public class DisposeUI : MonoBehaviour
{
    private Camera camera;
    private Camera cameraUI;
    public UISprite m_uspThis;
    private GameObject m_goTarget;
    private GameObject m_goSendTarget;
    private bool bInputCheck;

    void Update()
    {

    }

    public void SetCamera(Camera c, Camera ui)
    {
        camera = c;
        cameraUI = ui;
    }

    public void Move(Vector3 position)
    {
        if (camera == null)
            return;

        Vector3 pos = camera.WorldToViewportPoint(position);
        
        UIRoot mobileUiRoot = GameObject.Find("UI_Root").GetComponent<UIRoot>();
        // UI root height over screen height: a height of 720 on a 1440-pixel screen gives 0.5,
        // which halves the offset viewport point before the UI camera turns it into pixels.
        float fCorrectFactor = (float)mobileUiRoot.manualHeight / Screen.height;

        // Same mapping as the status marker, with this marker's own offset: 0.05 left and 0.16 up
        // (the status marker uses 0 and 0.22).
        pos = new Vector3((pos.x * 1.0f) - 0.5f - 0.05f, (pos.y * 1.0f) - 0.5f + 0.16f, 0) * fCorrectFactor;
        pos.z = 0;

        Vector3 ptUI = cameraUI.ViewportToScreenPoint(pos);
        transform.localPosition = new Vector3(ptUI.x, ptUI.y, 0);
    }

    // Use this for initialization
    void Start()
    {
        GameObject GUI = GameObject.Find("Camera");
        cameraUI = GUI.GetComponent<Camera>();

        GameObject MainCamera = GameObject.Find("_Main Camera");
        camera = MainCamera.GetComponent<Camera>();

        m_goTarget = GameObject.Find("AnimalManager");
        if (null != m_goTarget)
        {
            for (int i = 0; i < m_goTarget.transform.childCount; i++)
            {
                // If several children match, the last one wins.
                if ("DisposeUI" + m_goTarget.transform.GetChild(i).name == name)
                {
                    m_goSendTarget = m_goTarget.transform.GetChild(i).gameObject;
                }
            }
        }
    }
}
