using UnityEngine;

/// <summary>
/// Ad button component: AdsButtonClick asks the ad service to show an ad.
/// </summary>
public class NGAdmob : MonoBehaviour 
{
	public void AdsButtonClick()
	{
		AdService.ShowAd();
	}
}
