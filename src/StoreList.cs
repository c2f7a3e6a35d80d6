/*
 * Runs one store entry that creates an animal of m_eCreateType and lets the player place it.
 * Pressing adds the animal. Dragging, unless the animal limit is reached, first binds the Dispose
 * on the child of the info AddLastNaimalInfo returns, then starts its drag on each later drag
 * event. Releasing sets its local height to 0 and unbinds it.
 */
using UnityEngine;

public class StoreList : MonoBehaviour
{
    public AnimalManager.ANIMALTYPE m_eCreateType;
    public bool m_bPressCheck = false;
    private Dispose m_pDispose;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ProcessInput();
    }

    void OnGUI()
    {

    }

    void OnClick()
    {
    }

    void OnPress(bool bPressed)
    {
        m_bPressCheck = bPressed;

        if (false == bPressed)
        {
            // 마우스 업
            if (null != m_pDispose)
            {
                // Local y 0 puts the animal at height 0 in its parent's space after the drag.
                m_pDispose.transform.localPosition = new Vector3(m_pDispose.transform.localPosition.x,
                                                                0,
                                                                m_pDispose.transform.localPosition.z);
                m_pDispose = null;
            }
        }
        else if (bPressed == true)
        {
            // 마우스 다운
            AnimalManager.instance.AddAnimal(m_eCreateType);
        }
    }

    void OnDrag()
    {
        // At the limit nothing is bound, so the release has nothing to reset.
        if (AnimalManager.instance.GetAnimalLimitCheck() == true)
            return;

        if (m_pDispose == null)
        {
            if (null != AnimalManager.instance)
            {
                // The Dispose is bound only when the returned info's child exists and carries one;
                // each check calls AddLastNaimalInfo again.
                AnimalManager.instance.AddLastNaimalInfo();
                if (null != AnimalManager.instance.AddLastNaimalInfo().m_goChild && null != AnimalManager.instance.AddLastNaimalInfo().m_goChild.GetComponent<Dispose>())
                {
                    m_pDispose = AnimalManager.instance.AddLastNaimalInfo().m_goChild.GetComponent<Dispose>();
                }
            }
        }
        else
        {
            // The drag event that binds does not start dragging; the next one does, and
            // StartDispose runs again on every later event.
            m_pDispose.StartDispose();
        }
    }

    private void ProcessMouseInput()
    {
        if (!Event.current.isMouse)
            return;

        switch (Event.current.type)
        {
            case EventType.MouseDown:
                break;
            case EventType.MouseDrag:
                break;
            case EventType.MouseUp:
                break;
        }
    }

    private void ProcessInput()
    {
        if (Input.touchCount <= 0)
            return;

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            // Touch y is flipped to a top-left origin.
            Vector2 ptMouse = new Vector2(touch.position.x, Screen.height - touch.position.y);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    break;

                case TouchPhase.Moved:
                    break;

                case TouchPhase.Ended:
                    break;
            }
        }
    }

}
