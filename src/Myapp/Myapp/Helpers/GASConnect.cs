/*
 * Forwards a page name to the registered IGAService for tracking.
 */
using Xamarin.Forms;

namespace Myapp
{
	public static class GASConnect
	{
		public static void Track_App_Page(string PageNameToTrack)
		{
			DependencyService.Get<IGAService>().Track_App_Page(PageNameToTrack);
		}
	}
}
