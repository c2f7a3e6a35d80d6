/*
 * Keeps a UI marker over an animal and passes clicks on it along. Start finds the world and UI
 * cameras by object name, replacing any pair set earlier through SetCamera, and picks the
 * AnimalManager child whose name equals this object's name. Move must be called with a world point
 * to reposition the marker, and OnClick sends AnimalClick to the matched child.
 */
using UnityEngine;

public class AnimalStateUI : MonoBehaviour
{
    private Camera camera;
    private Camera cameraUI;
    public UISprite m_uspThis;
    private GameObject m_goTarget;
    private GameObject m_goSendTarget;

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
        float fCorrectFactor = (float)mobileUiRoot.manualHeight / Screen.height;

        // Centres the viewport point, lifts it 0.22, then scales it by UI height over screen
        // height: viewport (0.5, 0.5) with height 720 on a 1440-pixel screen gives (0, 0.11).
        pos = new Vector3((pos.x * 1.0f) - 0.5f, (pos.y * 1.0f) - 0.5f + 0.22f, 0) * fCorrectFactor;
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
                if (name == m_goTarget.transform.GetChild(i).name)
                {
                    m_goSendTarget = m_goTarget.transform.GetChild(i).gameObject;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {

    }

    void OnClick()
    {
        if (null == m_goSendTarget)
            return;

        m_goSendTarget.SendMessage("AnimalClick");
    }
}
