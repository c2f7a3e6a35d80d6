using UnityEngine;

/// <summary>
/// The upgrade screen; PlayScene shows and hides it.
/// </summary>
public class UpgradeWindow : MonoBehaviour
{
}
