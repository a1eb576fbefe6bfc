/*
 * Lists the stores linked to a bound Gadget, with a search box that filters them by their name in
 * the current display language. Each appearance reloads the list from App.StoreDatabase using the
 * parent gadget's itemid. Selecting a row may first extract an archive when a marker image file
 * exists, then pushes a DetailStore page for a new Gadget built from the row's prices. Ads follow
 * the same shared counter and ShowMe flag as DetailInfo.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Myapp.Helpers;

namespace Myapp
{
	public partial class ListStore : ContentPage
	{
		IEnumerable<Store> items;
		Gadget parentItem;
		public ListStore ()
		{	
			InitializeComponent ();
			Title = "Movement";
			var cell = new DataTemplate(typeof(StoreCell));
			List1.ItemTemplate = cell;
			List1.HasUnevenRows = true;
			if (Device.OS == TargetPlatform.Android){
				List1.RowHeight = PMultiChange (70); 
			}
			// The folder and file names are fixed, and only the row's pricenew and priceold are
			// passed on. Any exception is swallowed, such as the null selection produced by
			// deselecting.
			List1.ItemSelected += async (sender, e) => {
				try{
					var item = (Store)e.SelectedItem;
					GetData ("g1","g1h1",item.pricenew,item.priceold);}catch(Exception){ ;}
			};
			Search1.SearchButtonPressed += (s_, e_) => {};
			// Lowercasing both sides makes the substring match case-insensitive. Indonesian uses
			// image1 and other languages use image2, matching the title choice in OnAppearing. An
			// exception, such as items still being null before the first appearance, leaves the
			// current list in place.
			Search1.TextChanged += (sender, e) => {
				try{ 
					if (Settings.DisplayLanguage.Contains("Indonesia")){
						List1.ItemsSource = items.Where(t => t.image1.ToLower().Contains(Search1.Text.ToLower())).ToList();
					}else{
						List1.ItemsSource = items.Where(t => t.image2.ToLower().Contains(Search1.Text.ToLower())).ToList();
					}
				} catch (Exception ex) {}
			};
			labelLoading.Font = Device.OnPlatform (Font.SystemFontOfSize (App.FMedium,FontAttributes.Bold), Font.SystemFontOfSize (App.FMedium,FontAttributes.Bold), Font.SystemFontOfSize (App.FLarge,FontAttributes.Bold));
			Indi1.IsRunning = true; Indi1.IsVisible = true;
			if (Settings.BuyApp.Contains ("Buy")) {
			} else {
				if (Settings.ShowAds % 8 == 0) {
					DependencyService.Get<IMyadmobinter>().Show();
				}
				Settings.ShowAds++;
			}
		}
		protected override void OnBindingContextChanged()
		{
			parentItem = (Gadget)BindingContext;
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			Settings.ShowMe = true;
			if (Settings.DisplayLanguage.Contains("Indonesia")){
				Title = parentItem.image1;
			}else{
				Title = parentItem.image2;
			}
			// Reassigning ItemsSource here discards any filter the search box applied, although
			// the search text itself stays.
			items = App.StoreDatabase.GetItemsLinkAll (parentItem.itemid);
			List1.ItemsSource = items;
		}
		protected override void OnDisappearing(){
			if (Settings.ShowMe) {
				DependencyService.Get<IMyadmobinter>().ShowMe();
			}
			base.OnDisappearing ();
		}
		void CallStore(string brand, int pricenew, int priceold){
			// Cleared so that this page's OnDisappearing skips its ad call when the detail page is
			// pushed over it.
			Settings.ShowMe = false;
			stackLoading.IsVisible = false;
			var item = new Gadget (brand,pricenew,priceold);
			var page = new DetailStore { BindingContext = item };
			Navigation.PushAsync (page);	
		}
		/// <summary>
		/// For folder g1 and file g1h1, the checked path is g1/svg/g1h1.svg (g1\png\g1h1.png on
		/// Windows Phone) and the archive is g1h1.tar.gz. Extraction runs only when that file
		/// exists, and the push after the await is marshalled to the main thread.
		/// </summary>
		async void GetData(string foldername, string filename, int order, int level){
			string imagecheck = foldername + "/svg/" + filename + ".svg";
			if (Device.OS == TargetPlatform.WinPhone){
				imagecheck = foldername + "\\png\\" + filename + ".png";
			}
			string archivename = filename + ".tar.gz";
			if (DependencyService.Get<IMypath>().CheckFile(imagecheck) == true) {
				StoreWebservice request = new StoreWebservice ();
				labelLoading.Text = "Loading..."; stackLoading.IsVisible = true;

				await request.ExtractAsync (archivename);
				Device.BeginInvokeOnMainThread (() => {CallStore (foldername, order ,level);} );  
			} else {
				CallStore (foldername, order ,level);
			}
		}
		/// <summary>
		/// Truncating scale used for the Android row height, so 70 becomes 105 when App.PMulti is
		/// 1.5.
		/// </summary>
		int PMultiChange(int source){
			return (int)(source * App.PMulti);
		}
	}
}
