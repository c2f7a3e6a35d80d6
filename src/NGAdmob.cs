using UnityEngine;

/// <summary>
/// Component with no members; adding it to an object does nothing.
/// </summary>
public class NGAdmob : MonoBehaviour 
{
}
