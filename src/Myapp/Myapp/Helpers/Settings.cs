namespace Myapp.Helpers
{
	public static class Settings
	{
		// "Buy" once the app is bought; nothing in the app sets it.
		public static string BuyApp { get; set; } = string.Empty;
		public static int ShowAds { get; set; }
		public static bool ShowMe { get; set; }
		public static string DisplayLanguage { get; set; } = "English";
	}
}
