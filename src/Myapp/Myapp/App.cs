/*
 * Sets up the shared databases as static properties and builds the first screen: a navigation
 * stack over three tabs, two of them bound to the Gadget whose brand is "g1". ISQLite must be
 * registered before the constructor runs, because both databases open their connections through
 * it.
 */
using Xamarin.Forms;

namespace Myapp
{
	public class App : Application
	{
		public static int WebviewW = 320, WebviewW2 = 240, WebviewH = 480, WebviewH1 = 160, WebviewH2 = 360;
		public static int FLarge = 22, FMedium = 18, FSmall = 16, FMicro = 14, FNano = 12, FPico = 11, FFemto = 10;
		public static double PMulti = 1;
		public static StoreDatabase StoreDatabase { get; private set; }
		public static PesultDatabase PesultDatabase { get; private set; }
		public App()
		{
			StoreDatabase = new StoreDatabase();
			PesultDatabase = new PesultDatabase();
			var movement = StoreDatabase.GetGadget("g1");
			MainPage = new NavigationPage(new TabbedPage
			{
				Children = { new ListStore2(), new ListStore { BindingContext = movement }, new DetailInfo { BindingContext = movement } }
			});
		}
	}
}
