/*
 * Lets the player drag an animal across the ground. A mouse press on its collider, or a direct
 * StartDispose call, marks it as dragging. While AnimalManager's dispose mode is on, Update moves
 * it to where a ray from the mouse hits a Ground-tagged object. Releasing the left button ends the
 * drag and reopens the animal's popup. In camera control mode, press, release and dragging all do
 * nothing.
 */
using UnityEngine;

public class Dispose : MonoBehaviour
{
    private bool isDispose = false;

    public bool GetIsDispose()
    {
        return isDispose;
    }

    void OnMouseDown()
    {
        if (MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.CAMERA)
            return;

        StartDispose();
    }

    public void StartDispose()
    {
        AnimalInfo info = transform.parent.GetComponent<AnimalInfo>();
        if (null != info)
        {
            // Only an animal placed earlier saves where it stood, so Cancel can put it back; a newly
            // bought one is refunded instead.
            if (info.m_eDisposeState == AnimalInfo.DISPOSESTATE.WASMADE)
                info.m_vWasMadeOldPosition = info.m_goChild.transform.localPosition;
        }

        isDispose = true;
        // Without this, the mouse ray below would hit the animal's own collider instead of the
        // ground.
        gameObject.layer = 2; // Ignore Raycast
    }

    public void StopDispose()
    {
        if (MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.CAMERA)
            return;

        if (isDispose == true)
        {
            AnimalInfo info = transform.parent.GetComponent<AnimalInfo>();

            if (null != info)
                info.InitAnimalPopupUI();
        }

        isDispose = false;
        // Layer 0 is Default, so the collider takes clicks again.
        gameObject.layer = 0;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (MainCameraControl.instance.m_eControlType == MainCameraControl.CONTROLTYPE.CAMERA)
            return;

        // Release is handled before the move, so the animal does not move on the release frame.
        if (Input.GetMouseButtonUp(0 /*left*/))
        {
            StopDispose();
        }

        if (true == isDispose && AnimalManager.instance.GetDisposeModeCheck())
        {
            RaycastHit hit = new RaycastHit();
            Ray ray = MainCameraControl.instance.m_cMainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray.origin, ray.direction, out hit) == true)
            {
                if ("Ground" == hit.transform.tag)
                {
                    transform.position = hit.point;
                }
            }
        }
    }
}
