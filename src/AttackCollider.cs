/*
 * Turns a mouse press on this object's collider into an AttackClick message sent to the parent of
 * the assigned target.
 */
using UnityEngine;

public class AttackCollider : MonoBehaviour
{
    public GameObject m_goThis;
    public GameObject m_goTarget;
    private GameObject m_goTargetParent;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        if (null == m_goTarget)
        {
            Debug.Log("m_goTarget : Null");
            return;
        }

        // The parent is looked up on the first press and reused after that.
        if (null == m_goTargetParent)
            m_goTargetParent = m_goTarget.transform.parent.gameObject;

        if (null == m_goTargetParent)
        {
            Debug.Log("m_goTargetParent : null");
            return;
        }

        m_goTargetParent.SendMessage("AttackClick");
    }
}
