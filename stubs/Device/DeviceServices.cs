// Plain stand-ins for the phone's sound player, the ad network's interstitials and Google Analytics,
// none of which can be had here: each prints what it would do. The platform head registers them.
using System;
using System.IO;

namespace Myapp
{
	// A device: prints the full path it would play and whether that file is there.
	class Mysound(string dataFolder) : IMysound
	{
		public void Play(string filename)
		{
			var path = Path.Combine(dataFolder, filename);
			Console.WriteLine("play: " + path + (File.Exists(path) ? "" : " (missing)"));
		}
	}

	// Ads: prints that an interstitial would show.
	class Myadmobinter : IMyadmobinter
	{
		public void Show() => Console.WriteLine("ad: interstitial (Show)");
		public void ShowMe() => Console.WriteLine("ad: interstitial (ShowMe)");
	}

	// Analytics: prints what it would track.
	class GAService : IGAService
	{
		public void Track_App_Page(string PageNameToTrack) => Console.WriteLine("track page: " + PageNameToTrack);
		public void Track_App_Event(string GAEventCategory, string EventToTrack) => Console.WriteLine("track event: " + GAEventCategory + ": " + EventToTrack);
		public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException) => Console.WriteLine("track exception: " + ExceptionMessageToTrack);
	}
}
