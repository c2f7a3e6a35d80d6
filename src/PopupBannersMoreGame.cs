/*
 * Fills each link slot with a randomly chosen banner's texture and store addresses, never using
 * banner index 2 and never repeating a banner.
 */
using UnityEngine;

public class PopupBannersMoreGame : MonoBehaviour
{
    public BannersInfo[] m_pBanner;
    public MoreGameLink[] m_pLink;

	// Use this for initialization
	void Start ()
    {
        int[] rndm = new int[m_pLink.Length];

        // A draw of 2 or a repeat retries the same slot, so the loop ends only if m_pBanner offers
        // at least as many indices other than 2 as there are links. With four banners and three
        // links, the slots get 0, 1 and 3 in some order.
        for (int i = 0; i < m_pLink.Length; i++)
        {
            rndm[i] = Random.Range(0, m_pBanner.Length);
            if (2 == rndm[i])
            {
                i--;
                continue;
            }
            else
            {
                for (int j = 0; j < i; j++)
                {
                    if (rndm[i] == rndm[j])
                    {
                        i--;
                        break;
                    }
                }
            }
        }

        for(int i = 0; i < rndm.Length; i++)
        {
            m_pLink[i].m_uiImage.mainTexture = m_pBanner[rndm[i]].m_tImage;
            m_pLink[i].m_sAndroidURL = m_pBanner[rndm[i]].m_sAndroidURL;
            m_pLink[i].m_sIOSURL = m_pBanner[rndm[i]].m_sIOSURL;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
