// Stand-in for Google Play Games sign-in (GooglePlayGames, GooglePlayGames.BasicApi) and Unity's social
// API (UnityEngine.Social, UnityEngine.SocialPlatforms): there is no account on this machine, so
// Authenticate answers false - unless a test sets PlayGamesPlatform.TestAccountName.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	/// <summary>The platform before any is activated: no one can sign in.</summary>
	internal sealed class LocalPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public bool authenticated { get { return false; } }
		public string userName { get { return ""; } }
		public string id { get { return "0"; } }
		public Texture2D image { get { return null; } }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}

namespace GooglePlayGames.BasicApi
{
	// GPGSMng names this namespace; it calls nothing in it.
	public class PlayGamesClientConfiguration
	{
	}
}

namespace GooglePlayGames
{
	public sealed class PlayGamesPlatform : ISocialPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		/// <summary>For tests: when set, Authenticate succeeds as this user. Null (no account) by default.</summary>
		public static string TestAccountName;

		public static PlayGamesPlatform Instance { get { return instance; } }
		public ILocalUser localUser { get { return user; } }

		/// <summary>Makes Play Games the Social.Active platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public void SignOut()
		{
			user.signedIn = false;
			Debug.Log("Play Games: signed out");
		}

		sealed class PlayGamesLocalUser : ILocalUser
		{
			internal bool signedIn;
			readonly Texture2D picture = new Texture2D(96, 96) { name = "PlayGamesUserImage" };

			public void Authenticate(Action<bool> callback)
			{
				signedIn = TestAccountName != null;
				Debug.Log("Play Games: sign-in " + (signedIn ? "as " + TestAccountName : "failed (no account on this machine)"));
				if (callback != null)
					callback(signedIn);
			}
			public bool authenticated { get { return signedIn; } }
			public string userName { get { return signedIn ? TestAccountName : ""; } }
			public string id { get { return signedIn ? "1" : "0"; } }
			public Texture2D image { get { return signedIn ? picture : null; } }
		}
	}
}
