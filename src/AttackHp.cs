/*
 * Holds the background and fill sprites of an attack target's health bar and places the bar on
 * screen. Start finds the world and UI cameras by object name, and Move, which the attack target
 * calls each frame, maps a world point to a UI position the same way the animal markers do.
 */
using UnityEngine;

public class AttackHp : MonoBehaviour
{
    private Camera camera;
    private Camera cameraUI;
    public UISprite m_usBG;
    public UISprite m_usBar;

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
        float fCorrectFactor = (float)mobileUiRoot.manualHeight / Screen.height;

        // This bar's offset is 0.037 left and 0.1 up of the centred point.
        pos = new Vector3((pos.x * 1.0f) - 0.5f - 0.037f, (pos.y * 1.0f) - 0.5f + 0.1f, 0) * fCorrectFactor;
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
    }
}
