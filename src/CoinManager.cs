using UnityEngine;

/// <summary>
/// Holds the coin label that PlayerManager fills in from OnGUI.
/// </summary>
public class CoinManager : MonoBehaviour
{
    public UILabel m_ulbCoin;
}
