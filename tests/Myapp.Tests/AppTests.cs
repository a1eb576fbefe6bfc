/*
 * Runs the app's jobs end to end, as a user would. xUnit makes a new instance per test, so each
 * test starts a fresh App through Program.Start with its own temporary data folder. It captures
 * the console, where the ad, sound, analytics and alert output is printed, and sends text commands
 * through a TextHost. It then checks the rendered pages, the unpacked files and the database rows.
 * Settings and Console.Out are process-wide, so the constructor resets them and the assembly turns
 * off test parallelization.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Myapp.Helpers;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Myapp.Tests
{
	// The app's jobs, through the head's start and the text host, as a user runs them.
	public class AppTests : IDisposable
	{
		/// <summary>
		/// The Guid keeps each test's unpacked packs and database apart, and Dispose deletes the
		/// folder with everything in it.
		/// </summary>
		readonly string dataFolder = Path.Combine(Path.GetTempPath(), "myapp-" + Guid.NewGuid());
		readonly StringWriter console = new StringWriter();
		readonly TextHost host;

		public AppTests()
		{
			Settings.BuyApp = string.Empty;
			Settings.ShowAds = 0;
			Settings.DisplayLanguage = "English";
			// Redirected before Program.Start, because starting already prints output; the ads
			// test counts one shown ad before any command.
			Console.SetOut(console);
			host = new TextHost(Program.Start(dataFolder));
		}

		public void Dispose() => Directory.Delete(dataFolder, true);

		/// <summary>
		/// Keeps the text after the number of each "N. text" row that a ListView renders, so "2.
		/// Rising from Bowing" gives "Rising from Bowing"; with Multiline, ^ and $ match at each
		/// line.
		/// </summary>
		static string[] Rows(string page) => Regex.Matches(page, @"^\d+\. (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

		[Fact]
		public void Start_ListDoaListsTheDoaTitles()
		{
			Assert.StartsWith("tabs: [List Doa] | Movement | Info\n== List Doa ==", host.Render());
			Assert.Equal(new[] { "Opening Supplication", "Rising from Bowing", "Sitting Between Two Prostrations" }, Rows(host.Render()));
		}

		[Fact]
		public void Search_FiltersTheRowsByTitleInTheDisplayLanguage()
		{
			// Search matches part of a title and ignores case ("bow" and "BOW" both match), and it
			// reads DisplayLanguage at search time, since changing it between searches changes the
			// titles matched.
			Assert.Equal(new[] { "Rising from Bowing" }, Rows(host.Do("type Search1 bow")));
			Assert.Empty(Rows(host.Do("type Search1 zzz")));
			host.Do("tab 2");
			Assert.Equal(new[] { "Bowing", "Standing Up from Bowing" }, Rows(host.Do("type Search1 BOW")));
			Settings.DisplayLanguage = "Indonesia";
			Assert.Equal(new[] { "Duduk di Antara Dua Sujud" }, Rows(host.Do("type Search1 duduk")));
			host.Do("tab 1");
			Assert.Equal(new[] { "Doa Duduk di Antara Dua Sujud" }, Rows(host.Do("type Search1 duduk")));
		}

		[Fact]
		public void ChoosingADoa_UnpacksItsPackAndOpensItInDetailStore()
		{
			var page = host.Do("select 2");
			Assert.StartsWith("== Movement ==\nRising from Bowing\n", page);
			Assert.True(File.Exists(Path.Combine(dataFolder, "d1/svg/d1e1.svg")));
			// Each tap of Button6 shows the next view of the same item: first the next image d1e2,
			// then the Arabic text, then the translation.
			Assert.Contains("src='" + Path.Combine(dataFolder, "d1/svg/d1e2.svg") + "'", host.Do("tap Button6"));
			Assert.Contains("<b>رَبَّنَا وَلَكَ الْحَمْدُ</b>", host.Do("tap Button6"));
			Assert.Contains("<b>Our Lord, to You be all praise.</b>", host.Do("tap Button6"));
			host.Do("back");
			Assert.Equal(new[] { "Rising from Bowing" }, Rows(host.Do("type Search1 bow")));
			// After going back, row numbers refer to the filtered list, so "select 1" opens the
			// only match.
			Assert.StartsWith("== Movement ==\nRising from Bowing\n", host.Do("select 1"));
		}

		[Fact]
		public void MovementTab_TakesItsTitleFromTheGadgetAndOpensAMovementAfterItsPackIsExtracted()
		{
			var page = host.Do("tab 2");
			Assert.Contains("[Prayer Movements] | Info\n== Prayer Movements ==", page);
			Assert.Equal(new[] { "Opening Takbir", "Bowing", "Standing Up from Bowing", "Prostration", "Sitting Between Prostrations" }, Rows(page));
			// The g1 pack is not unpacked by opening the tab, only when one of its movements is
			// chosen.
			Assert.False(File.Exists(Path.Combine(dataFolder, "g1/svg/g1h1.svg")));
			Assert.StartsWith("== Movement ==\nProstration\n", host.Do("select 4"));
			Assert.True(File.Exists(Path.Combine(dataFolder, "g1/svg/g1h1.svg")));
		}

		[Fact]
		public void DetailStore_StepsThroughItsGroupCyclesItsViewsAndPlaysSound()
		{
			host.Do("tab 2");
			var first = host.Do("select 1");
			// Button4 at the first movement leaves the page as it was.
			Assert.Equal(first, host.Do("tap Button4"));
			Assert.Contains("g1h1.svg' width='320' style='vertical-align:text-top;' /><img src='" + Path.Combine(dataFolder, "g1/svg/g1h1_2.svg"), host.Do("tap Button6"));
			foreach (var _ in Enumerable.Range(0, 4))
				host.Do("tap Button6");
			// The tap before this one (Button6 once, then four more times, then this sixth tap)
			// brings back the first view, so this movement cycles through six views.
			Assert.Equal(first, host.Do("tap Button6"));
			host.Do("tap Button5");
			Assert.Matches("g1h2.svg' [^<]*/></center>", host.Do("tap Button6"));
			foreach (var _ in Enumerable.Range(0, 4))
				host.Do("tap Button5");
			// Button5 has been tapped six times from the first movement, which would go past the
			// fifth, yet the page still shows the last one, so stepping past the end stays there.
			Assert.Contains("\nSitting Between Prostrations\n", host.Do("tap Button5"));
			host.Do("tap Button2");
			Assert.Contains("play: " + Path.Combine(dataFolder, "g1/mp3/g1h5.mp3") + "\n", console.ToString());
			Assert.Contains("image: button39.png", host.Do("tap Button8"));
			host.Do("tap Button4");
			// EndsWith proves that, after Button8, stepping back with Button4 played g1h4's sound
			// as the last output.
			Assert.EndsWith("play: " + Path.Combine(dataFolder, "g1/mp3/g1h4.mp3") + "\n", console.ToString());
		}

		[Fact]
		public void InfoTab_ShowsTheGadgetsNameAndDescription()
		{
			var page = host.Do("tab 3");
			Assert.Contains("== Info ==\nGerakan Shalat\nweb: <html><head>", page);
			Assert.Contains("<td class='ttl'>Rukuk</td>", page);
		}

		[Fact]
		public void Ads_ShowOnEveryEighthPageMadeUntilTheAppIsBought()
		{
			// The escaped parentheses count only Show calls, since "(ShowMe)" has "M" after
			// "Show".
			var shown = new Func<int>(() => Regex.Matches(console.ToString(), @"\(Show\)").Count);
			Assert.Equal(1, shown());
			foreach (var _ in Enumerable.Range(0, 5))
			{
				host.Do("select 1");
				host.Do("back");
			}
			// Five open-and-back rounds after startup add no ad, and the sixth open adds the
			// second one.
			Assert.Equal(1, shown());
			host.Do("select 1");
			Assert.Equal(2, shown());
			Settings.BuyApp = "Buy";
			foreach (var _ in Enumerable.Range(0, 8))
			{
				host.Do("back");
				host.Do("select 1");
			}
			// Once BuyApp is "Buy", eight more rounds add no ad.
			Assert.Equal(2, shown());
		}

		[Fact]
		public void AddFavorite_SavesTheShownItemStamped()
		{
			Settings.DisplayLanguage = "Indonesia";
			host.Do("select 3");
			host.Do("tap Button1");
			Assert.Contains("alert: Add Favorite: Doa favorite saved [OK]", console.ToString());
			Assert.Equal(1, App.PesultDatabase.GetCount());
			var pesult = DependencyService.Get<ISQLite>().GetConnection().Table<Pesult>().Single();
			// The saved row holds the group "d1", the item's numbers and its title in the display
			// language, here Indonesian.
			Assert.Equal(("d1", 3, 1, "Doa Duduk di Antara Dua Sujud"), (pesult.brand, pesult.pricenew, pesult.priceold, pesult.description));
			Assert.False(string.IsNullOrEmpty(pesult.stampx));
			var cell = new PesultCell { BindingContext = pesult };
			Assert.Equal(pesult.description, ((Label)((StackLayout)cell.View).Children[0]).Text);
		}

		[Fact]
		public void StoreDatabase_KeepsItsGroupsAndOrder()
		{
			var database = App.StoreDatabase;
			Assert.Equal(new[] { "e1", "e2", "e3" }, database.GetItemsAll2().Select(x => x.gadget));
			Assert.Equal(new[] { "h1", "h2", "h3", "h4", "h5" }, database.GetItemsLinkAll(2).Select(x => x.gadget));
			Assert.All(database.GetItemsKeyon("g1", 2), x => Assert.Equal(("g1", 2), (x.brand, x.priceold)));
			Assert.Equal(5, database.GetCountGadget("g1", 2));
			Assert.Equal(0, database.GetCountGadget("d1", 2));
			Assert.Equal(6, database.GetKeyon(2, 3));
			Assert.Equal(2, database.GetKeyon(1, 2));
		}
	}
}
