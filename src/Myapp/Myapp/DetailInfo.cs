/*
 * Shows one gadget's name and HTML description on an info page. The bound Gadget is captured when
 * the binding context changes. Each time the page appears, the gadget's name goes into a bold
 * label and its description into a web view, wrapped in a styled HTML shell. Building the page
 * advances a shared ad counter, and leaving the page makes a further ad call while Settings.ShowMe
 * is still set.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Myapp.Helpers;
using Newtonsoft.Json;

namespace Myapp
{
	public partial class DetailInfo : ContentPage
	{
		Label gadgetLabel;
		int wItem, hItem;
		int orderMode, totalMode;
		Gadget myItem;
		Gadget parentItem;
		Mywebview gadgetView, descView;
		bool isSound, isText, isPlay, isDraw;
		bool isArti;
		HtmlView storeHtml, descHtml;
		String mTitle, mButton, mBookmark;
		Slider storeSlider;
		ScrollView myScroll;
		public DetailInfo ()
		{	
			InitializeComponent ();
			Title = "Info";
			gadgetLabel = new Label {
				VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black, FontSize = Device.OnPlatform (App.FMicro, App.FMicro, App.FSmall), FontAttributes = FontAttributes.Bold, Text = string.Empty
			};
			Layout1.Padding = new Thickness (5, Device.OnPlatform(5,0,5), 5, Device.OnPlatform(5,0,5)); Layout1.BackgroundColor = Color.FromHex("ECEFF1");
			Layout1.Children.Add (gadgetLabel);
			descView = new Mywebview{WidthRequest = App.WebviewW, HeightRequest = App.WebviewH1, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand};
			Layout2.Padding = new Thickness (5, Device.OnPlatform(5,0,5), 5, Device.OnPlatform(5,0,5));
			Layout2.Children.Add (descView);
			totalMode = 5; orderMode = 1;
			isSound = false; isText = false; isArti = false; isPlay = false; isDraw = true;

			// Only when the BuyApp setting contains "Buy" are ads skipped. Otherwise the
			// interstitial shows when the counter is a multiple of 8 (values 0, 8, 16), and the
			// counter is then incremented; ListStore uses the same counter.
			if (Settings.BuyApp.Contains ("Buy")) {
			} else {
				if (Settings.ShowAds % 8 == 0) {
					DependencyService.Get<IMyadmobinter>().Show();
				}
				Settings.ShowAds++;
			}
		}
		/// <summary>
		/// The BindingContext must be a Gadget or the cast throws, and ReadItem later dereferences
		/// myItem, so this must run before the page appears.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			parentItem = (Gadget)BindingContext;
			wItem = App.WebviewW;hItem = App.WebviewH;
			myItem = parentItem;
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Set again on every appearance, so OnDisappearing makes its ad call unless the flag
			// is cleared while the page is shown.
			Settings.ShowMe = true;
			ReadItem (); 
		}
		protected override void OnDisappearing(){
			if (Settings.ShowMe) {
				DependencyService.Get<IMyadmobinter>().ShowMe();
			}
			base.OnDisappearing ();
		}
		private void ReadItem(){
			DisplayItem (myItem); isDraw = false;
		}
		private void DisplayItem(Gadget item){
			gadgetLabel.Text = item.gadget;
			// Any failure while building or assigning the HTML is ignored, which leaves the label
			// updated but the description view unchanged.
			try{ 
				// The pixel size chosen per platform is spliced into the CSS, so all description
				// text renders black and left-aligned at one size; the description itself goes
				// into the body as raw HTML.
				string htmlContent = "<html><head><style type='text/css'>body,div,p,table,tr,td {color:black;font-size:" + Device.OnPlatform (App.FPico, App.FPico, App.FNano) + "px;text-align:left;} th {width:25%;} td.ttl {width:25%;} td.nfo {width:50%;}</style></head><body>" + item.description + "</body></html>";
				descView.Source = new HtmlWebViewSource (){ Html = htmlContent };
			} catch(Exception) {
			}
		}
		private void DisplayImage(String imageuri){
			// Sizes come from App.WebviewW and App.WebviewH, which are captured in
			// OnBindingContextChanged.
			storeImage.WidthRequest = wItem; storeImage.HeightRequest = hItem;
			storeImage.Source = imageuri;
		}
		/// <summary>
		/// Scales a size by App.PMulti and truncates toward zero; for example, 70 with a multiplier
		/// of 1.5 gives 105.
		/// </summary>
		int PMultiChange(int source){
			return (int)(source * App.PMulti);
		}
	}
}
