/*
 * Signs the local player in to Google Play Games at startup and exposes the sign-in state, profile
 * name and picture to the rest of the game. Start activates the Play Games platform as Unity's
 * Social backend before authenticating, and the asynchronous callback records the outcome in
 * bLogin. The profile getters return null until the player is authenticated.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class GPGSMng : MonoBehaviour
{
	private static GPGSMng _instance;
	public static GPGSMng instance{
		get{
			return _instance;
		}		
	}
	
	public bool m_bDebugLog;
	
	public bool bLogin { get; set; }

	private string sLoginLog = string.Empty;

	// Use this for initialization
	void Start ()
	{
		if(_instance)
			DestroyImmediate(gameObject);
		else
			_instance = this;
		
		InitializeGPGS();
		LoginGPGS();
	}
	
	public void InitializeGPGS()
	{
		bLogin = false;
		PlayGamesPlatform.Activate();
	}
	
	public void LoginGPGS()
	{
		if(!Social.localUser.authenticated)
			Social.localUser.Authenticate(LoginCallBackGPGS);
	}
	
	/// <summary>
	/// The result is appended to sLoginLog, which OnGUI shows when m_bDebugLog is on.
	/// </summary>
	public void LoginCallBackGPGS(bool result)
	{
		sLoginLog += "LoginCallBackGPGS : " + result.ToString();
		bLogin = result;
	}
	
	public void LogoutGPGS()
	{
		if(Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			bLogin  = false;
		}
	}
	
	public Texture2D GetImageGPGS()
	{
		if(Social.localUser.authenticated)
			return Social.localUser.image;
		
		return null;
	}
	
	public string GetNameGPGS()
	{
		if(Social.localUser.authenticated)
			return Social.localUser.userName;
		
		return null;
	}
	
	void OnGUI ()
	{
		if(m_bDebugLog)
			GUILayout.Label ("Social.localUser.authenticated : " + Social.localUser.authenticated + ", " + sLoginLog);
	}
}
