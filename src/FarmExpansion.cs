/*
 * Buys a farm expansion on click. If the player has at least the price set through SetExpanPrice,
 * the price is deducted and PlayScene performs the expansion; otherwise the coin check popup
 * opens.
 */
using UnityEngine;

public class FarmExpansion : MonoBehaviour
{
    [HideInInspector] public int m_nPrice;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void SetPrice()
    {
        
    }

    public void SetExpanPrice(int nPrice)
    {
        m_nPrice = nPrice;
    }

    void OnClick()
    {
        if (null == PlayerManager.instance)
        {
            Debug.LogError("PlayerManager.instance : Null");
            return;
        }
        else if (null == PlayScene.instance)
        {
            Debug.LogError("PlayScene.instace : Null");
            return;
        }

        // An equal amount counts as enough: 500 points against a price of 500 leaves 0. SetPoint
        // also plays the coin sound and saves the new total.
        if (PlayerManager.instance.m_nPlayerPoint >= m_nPrice)
        {
            Debug.Log("Buy");
            PlayerManager.instance.SetPoint(-m_nPrice);
            PlayScene.instance.BuyFarmExpansion();
        }
        else
        {
            Debug.Log("Not Coin");
            if (null == PopupManager.instance)
            {
                Debug.LogError("PopupManager.instance : Null");
                return;

            }
            PopupManager.instance.SetPopupType(PopupManager.POPUPTYPE.COINCHECK);
        }
    }
}
