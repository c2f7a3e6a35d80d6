// Stand-in for the Google Analytics plugin (GoogleAnalytics.instance.LogScreen) and for the ad service
// (AdService: no ad SDK is referenced by src/; an ad request is printed and counted, and no ad is shown).
using System;
using System.Collections.Generic;

public sealed class GoogleAnalytics
{
	static readonly GoogleAnalytics shared = new GoogleAnalytics();
	public static GoogleAnalytics instance { get { return shared; } }

	/// <summary>Every screen logged, in order (for tests).</summary>
	public readonly List<string> Screens = new List<string>();

	public void LogScreen(string title)
	{
		Screens.Add(title);
		Console.Out.WriteLine("Analytics: screen " + title);
	}
}

public static class AdService
{
	/// <summary>How many ads were asked for.</summary>
	public static int Requests;

	public static void ShowAd(string zone = null)
	{
		Requests++;
		Console.Out.WriteLine("Ad requested" + (zone != null ? " (" + zone + ")" : "") + ": no ad service here, none shown");
	}
}
