/*
 * Shows one Store entry at a time from a list chosen by the bound Gadget. The user can step
 * through entries by hand or on a countdown, switch between six display layouts, and play each
 * entry's sound. OnBindingContextChanged loads the list and the starting position, and OnAppearing
 * renders it through ReadItem. Every navigation path also ends in ReadItem, which turns the
 * current position into an item and passes it to DisplayItem and then DisplayImage. Windows Phone
 * gets HtmlView and Image controls, while other platforms get Mywebview instances fed HTML
 * strings, so each rendering step branches on Device.OS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
	public partial class DetailStore : ContentPage
	{
		Label storeLabel,timerLabel;
		/// <summary>
		/// orderItem is the 1-based position of the shown entry and totalItem its upper bound.
		/// tCount is the seconds left in the countdown, totalCount the seconds per step, and
		/// orderMode the selected layout from 1 to totalMode.
		/// </summary>
		int totalItem,orderItem,wItem,hItem,tCount,orderMode,totalMode,totalCount;
		Gadget parentItem;
		Store myItem;
		/// <summary>
		/// Only created on platforms other than Windows Phone; the Windows Phone branch creates the
		/// HtmlView and Image fields instead, so only one of the two groups is ever non-null.
		/// </summary>
		Mywebview storeView,storeView2,infoView,infoView2,imgView,imgView2,imgView3,moveView;
		/// <summary>
		/// isSound makes ReadItem play each newly shown entry's sound; isPlay keeps the countdown
		/// timer running.
		/// </summary>
		bool isSound,isPlay;
		HtmlView storeHtml,storeHtml2,infoHtml,infoHtml2;
		/// <summary>
		/// Entries for the bound Gadget's brand and priceold, searched by ReadItem.
		/// </summary>
		List<Store> myStore;
		string mTitle,mButton,mBookmark;
		Image storeImage,storeImage2,storeImage3,moveImage;
		public DetailStore()
		{
			InitializeComponent ();
			Title = "Movement";
			// Layout1 holds the main image, Layout2 the large description, Layout3 the large
			// translation, Layout5 an image plus the small description, Layout6 an image plus the
			// small translation, and Layout7 the move image. Both branches fill the same layouts
			// so Button6_Click can switch between them without caring about the platform.
			if(Device.OS == TargetPlatform.WinPhone){
					storeHtml = new HtmlView{BackgroundColor = Color.Transparent, WidthRequest=App.WebviewW,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout2.Children.Add(storeHtml);
					storeHtml2 = new HtmlView{BackgroundColor = Color.Transparent, WidthRequest=App.WebviewW,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					infoHtml = new HtmlView{BackgroundColor = Color.Transparent, WidthRequest=App.WebviewW,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout3.Children.Add(infoHtml);
					infoHtml2 = new HtmlView{BackgroundColor = Color.Transparent, WidthRequest=App.WebviewW,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout1.Children.Add (new ScrollView {Content = new StackLayout {Children = { (storeImage = new Image {BackgroundColor = Color.Transparent,Aspect=Aspect.AspectFit})}}});
					Layout5.Children.Add (new ScrollView {Content = new StackLayout {Children = { (storeImage2 = new Image {BackgroundColor = Color.Transparent,Aspect=Aspect.AspectFit})}}});
					Layout5.Children.Add (new ScrollView {Content = new StackLayout {Children = { storeHtml2}}});
					Layout6.Children.Add (new ScrollView {Content = new StackLayout {Children = { (storeImage3 = new Image {BackgroundColor = Color.Transparent,Aspect=Aspect.AspectFit})}}});
					Layout6.Children.Add (new ScrollView {Content = new StackLayout {Children = { infoHtml2}}});
					Layout7.Children.Add (new ScrollView {Content = new StackLayout {Children = { (moveImage = new Image {BackgroundColor = Color.Transparent,Aspect=Aspect.AspectFit})}}});

				}else{
					// Text views use height WebviewH1 and image views WebviewH2.
					storeView = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH1,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout2.Children.Add(storeView);
					storeView2 = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH1,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					infoView = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH1,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout3.Children.Add(infoView);
					infoView2 = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH1,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};

					imgView = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH2,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout1.Children.Add(imgView);

					imgView2 = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH2,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout5.Children.Add(imgView2);
					Layout5.Children.Add(storeView2);
					imgView3 = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH2,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout6.Children.Add(imgView3);
					Layout6.Children.Add(infoView2);

					moveView = new Mywebview{WidthRequest=App.WebviewW,HeightRequest=App.WebviewH2,HorizontalOptions = LayoutOptions.FillAndExpand,VerticalOptions = LayoutOptions.FillAndExpand};
					Layout7.Children.Add(moveView);
				}
				// Device.OnPlatform takes values in iOS, Android, WinPhone order, so top padding
				// is 5, 0, 5 and bottom padding is 0, 0, 5.
				aLayout.Padding = new Thickness(10, Device.OnPlatform<int>(5,0,5), 10, Device.OnPlatform<int>(0,0,5));
				storeLabel = new Label {VerticalTextAlignment = TextAlignment.Center,HorizontalTextAlignment = TextAlignment.Center,TextColor=Color.FromHex("0f5fb3"),FontSize=Device.OnPlatform<int>(App.FSmall,App.FSmall,App.FMedium),FontAttributes=FontAttributes.Bold,Text=string.Empty};
				Layout4.Children.Add(storeLabel);
				// Starts hidden with text "0"; Button3_Click shows it while the countdown runs.
				timerLabel = new Label { YAlign = TextAlignment.Center,XAlign = TextAlignment.Center, TextColor = Color.FromHex("8b4d45"), Font=Device.OnPlatform(Font.SystemFontOfSize(App.FSmall,FontAttributes.Bold),Font.SystemFontOfSize(App.FSmall,FontAttributes.Bold),Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold)) ,Text="0",IsVisible=false};
				// Proportional position 0.5, 0.5 with auto size centres the countdown over the
				// aButton3 layout.
				AbsoluteLayout.SetLayoutFlags(timerLabel, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(timerLabel, new Rectangle(.5, .5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				aButton3.Children.Add(timerLabel);

				Button2.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);
				Button3.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);
				Button4.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);
				Button5.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);
				Button6.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);
				Button8.Font = Font.SystemFontOfSize(App.FMedium,FontAttributes.Bold);

				Button2.Clicked += Button2_Click;
				Button3.Clicked += Button3_Click;
				Button4.Clicked += Button4_Click;
				Button5.Clicked += Button5_Click;
				Button6.Clicked += Button6_Click;
				Button8.Clicked += Button8_Click;
				totalMode=6;
				orderMode=1;
				totalCount=10;
				isSound=false;
				isPlay=false;


				if(Myapp.Helpers.Settings.BuyApp.Contains("Buy")){
					// saya sudah beli app this
				}else{
				// The ad shows only when the counter is a multiple of 8: with counts 0 through 8,
				// it shows at 0 and 8 and is skipped at 1 to 7. The increment happens after the
				// check.
				if((Myapp.Helpers.Settings.ShowAds%8) == 0){
					DependencyService.Get<IMyadmobinter>().Show();
				}
					Myapp.Helpers.Settings.ShowAds++;
				}


		}
		protected override void OnBindingContextChanged()
		{
			// Casts without a type check, so the binding context must be a Gadget before the page
			// appears. The starting position is taken from pricenew, and the entry count and list
			// are both looked up by brand and priceold.
			parentItem=(Gadget)BindingContext;
			wItem = App.WebviewW;
			hItem = App.WebviewH;
			orderItem=parentItem.pricenew;
			totalItem=App.StoreDatabase.GetCountGadget(parentItem.brand,parentItem.priceold);
			myStore=App.StoreDatabase.GetItemsKeyon (parentItem.brand,parentItem.priceold);
		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			// OnDisappearing reads this flag to decide whether to call ShowMe on the ad service.
			Myapp.Helpers.Settings.ShowMe=true;
			ReadItem ();
			// Resets the view to Layout7, the layout that orderMode 1 selects in Button6_Click.
			Layout1.IsVisible = false;
			Layout2.IsVisible = false;
			Layout3.IsVisible = false;
			Layout5.IsVisible = false;
			Layout6.IsVisible = false;
			Layout7.IsVisible = true;
		}
		protected override void OnDisappearing()
		{
			if(Myapp.Helpers.Settings.ShowMe){
				DependencyService.Get<IMyadmobinter>().ShowMe();
			}
			base.OnDisappearing ();
		}
		async void Button1_Click(object sender, EventArgs e)
		{
			Pesult pesult;
			await this.DisplayAlert("Add Favorite", "Doa favorite saved", "OK");
			pesult = new Pesult ();
			// The new id is the stored count plus one, so it depends on the count matching the
			// highest id already saved.
			pesult.itemid =App.PesultDatabase.GetCount()+1;
			pesult.brand = myItem.brand;
			// Stores the current position, not the entry's own pricenew, so the saved record
			// points back to the entry shown.
			pesult.pricenew = orderItem;
			pesult.priceold = myItem.priceold;
			if(Myapp.Helpers.Settings.DisplayLanguage.Contains("Indonesia")){
				// Uses the same language choice as DisplayItem for the label text.
				pesult.description = myItem.image1;
			}else{
				pesult.description = myItem.image2;
			}
			App.PesultDatabase.SaveItem (pesult);
			App.PesultDatabase.UpdateStamp ();
		}
		void Button2_Click(object sender, EventArgs e)
		{	
				if(Device.OS == TargetPlatform.WinPhone){
			// Sound path is brand/mp3/brand followed by gadget and ".mp3", with a backslash
			// separator on Windows Phone. ReadItem builds the same path.
			DependencyService.Get<IMysound>().Play(myItem.brand + "\\mp3\\" + myItem.brand + myItem.gadget + ".mp3");
				}else{
			DependencyService.Get<IMysound>().Play(myItem.brand + "/mp3/" + myItem.brand + myItem.gadget + ".mp3");
				}
		}
		void Button3_Click(object sender, EventArgs e)
		{	
			// Toggles the countdown. Starting sets tCount to totalCount, and stopping sets it to
			// 0.
			if(isPlay){
				isPlay=false;
				tCount = 0;
				iButton3.Source = "button33.png";
				timerLabel.IsVisible=false;
			}else{
				isPlay=true;
				tCount = totalCount;
				iButton3.Source = "button34.png";
				timerLabel.IsVisible=true;
			}
			// start the timer
			Device.StartTimer (new TimeSpan (0, 0, 1), () => {
				// let's update the timer
				tCount--;
				// With totalCount 10, the label shows 9 down to 0. At 0 the position advances,
				// ReadItem runs, and tCount goes back to 10, so the entry changes every 10
				// seconds.
				if(tCount>=0){
				timerLabel.Text=tCount.ToString();
				}
				// Checked before advancing, so the timer ends on the tick after the advance that
				// reaches the last entry. It also ends at once if playback starts while already on
				// the last entry.
				if(orderItem==totalItem){
					return false;
				}
				if(isPlay){
					if(tCount.Equals(0)){
						orderItem++;
						Device.BeginInvokeOnMainThread (() => {
							ReadItem();
						});
						tCount=totalCount;
					}
				}else{
					return false;
				}
				return true; // True = Repeat again, False = Stop the timer
			});
		}
		void Button4_Click(object sender, EventArgs e)
		{	
			// Positions stay within 1 to totalItem; at either end the click does nothing.
			if (orderItem>1) {
				orderItem--;
				ReadItem();
			}
		}
		void Button5_Click(object sender, EventArgs e)
		{	
			if (orderItem<totalItem) {
				orderItem++;
				ReadItem();
			}
		}
		void Button6_Click(object sender, EventArgs e)
		{	
			// orderMode cycles 1, 2, 3, 4, 5, 6, 1. Every switchable layout is hidden first so
			// that exactly one is visible afterwards. Layout4, which holds storeLabel, is never
			// hidden.
			if(orderMode<totalMode){
				orderMode++;
			}else{
				orderMode=1;
			}
			Layout1.IsVisible = false;
			Layout2.IsVisible = false;
			Layout3.IsVisible = false;
			Layout5.IsVisible = false;
			Layout6.IsVisible = false;
			Layout7.IsVisible = false;
			if(orderMode==1){
				Layout7.IsVisible = true;
			}else if(orderMode==2){
				Layout1.IsVisible = true;
			}else if(orderMode==3){
				Layout2.IsVisible = true;
			}else if(orderMode==4){
				Layout3.IsVisible = true;
			}else if(orderMode==5){
				Layout5.IsVisible = true;
			}else if(orderMode==6){
				Layout6.IsVisible = true;
		}
		}
		void Button7_Click(object sender, EventArgs e)
		{	
		}
		async void Button8_Click(object sender, EventArgs e)
		{	
			try {
				// Only flips the flag and icon. The sound plays on the next ReadItem, not now.
				if(isSound){
					isSound=false;
					iButton8.Source = "button38.png";
				}else{
					isSound=true;
					iButton8.Source = "button39.png";
				}
			} catch (Exception) {
			}
		}
		void ReadItem(){
			// GetKeyon maps priceold and the 1-based position to an itemid, which is then looked
			// up in myStore. This is why orderItem is a position rather than an id.
			myItem = myStore.Find (x => x.itemid == App.StoreDatabase.GetKeyon (parentItem.priceold, orderItem));
			DisplayItem (myItem);
			// Plays after the display update, using the same path rule as Button2_Click.
			if(isSound){
				if(Device.OS == TargetPlatform.WinPhone){
					DependencyService.Get<IMysound>().Play(myItem.brand + "\\mp3\\" + myItem.brand + myItem.gadget + ".mp3");
				}else{
			DependencyService.Get<IMysound>().Play(myItem.brand + "/mp3/" + myItem.brand + myItem.gadget + ".mp3");
				}
			}
		}
		void DisplayItem(Store item){
			string translation=string.Empty;
			// With Indonesian display the label uses image1 and the translation image3; otherwise
			// image2 and image4.
			if(Myapp.Helpers.Settings.DisplayLanguage.Contains("Indonesia")){
				storeLabel.Text = item.image1;
				translation = item.image3;
			}else{
				storeLabel.Text = item.image2;
				translation = item.image4;
			}
			try {
				// Four HTML fragments: the description and the translation, each in a larger plain
				// size and a smaller coloured size. The small ones go into the views paired with
				// an image in Layout5 and Layout6.
				string htmlStr = "<html><body><center><font style='font-size:"+Device.OnPlatform<int>(App.FMicro,App.FMicro,App.FSmall)+"px'><b>" + item.description + "</b></font></center></body></html>";
				string htmlStr2 = "<html><body><center><font color='#8b4d45' style='font-size:" + Device.OnPlatform<int>(App.FNano,App.FNano,App.FMicro)+"px'><b>" + item.description + "</b></font></center></body></html>";
				string htmlStr3 = "<html><body><center><font style='font-size:" + Device.OnPlatform<int>(App.FMicro,App.FMicro,App.FSmall)+"px'><b>" + translation + "</b></font></center></body></html>";
				string htmlStr4 = "<html><body><center><font color='#8b4d45' style='font-size:" + Device.OnPlatform<int>(App.FNano,App.FNano,App.FMicro)+"px'><b>" + translation + "</b></font></center></body></html>";
					if(Device.OS == TargetPlatform.WinPhone){
						storeHtml.Content = htmlStr; 
						storeHtml2.Content = htmlStr2; 
						infoHtml.Content = htmlStr3; 
						infoHtml2.Content = htmlStr4; 
					}else{
				storeView.Source = new HtmlWebViewSource { Html = htmlStr }; 
				storeView2.Source = new HtmlWebViewSource { Html = htmlStr2 }; 
				infoView.Source = new HtmlWebViewSource { Html = htmlStr3 }; 
				infoView2.Source = new HtmlWebViewSource { Html = htmlStr4 }; 
					}
			} catch (Exception) {
			}
			if(Device.OS == TargetPlatform.WinPhone){
			// Image paths are brand/png on Windows Phone and brand/svg elsewhere, named
			// brand+gadget with optional "_2" and "_3" suffixes. The fourth argument is the raw
			// relative path of the "_3" file, passed for an existence check. The move image is
			// named from item.store, not gadget.
			DisplayImage(DependencyService.Get<IMypath>().GetImage(item.brand+"\\png",item.brand+item.gadget+".png"),DependencyService.Get<IMypath>().GetImage(item.brand+"\\png",item.brand+item.gadget+"_2.png"),DependencyService.Get<IMypath>().GetImage(item.brand+"\\png",item.brand+item.gadget+"_3.png"),item.brand + "\\png\\" + item.brand+item.gadget+"_3.png",DependencyService.Get<IMypath>().GetImage(item.brand+"\\move",item.brand+item.store+".png"));
			}else{
			DisplayImage(DependencyService.Get<IMypath>().GetImage(item.brand+"/svg",item.brand+item.gadget+".svg"),DependencyService.Get<IMypath>().GetImage(item.brand+"/svg",item.brand+item.gadget+"_2.svg"),DependencyService.Get<IMypath>().GetImage(item.brand+"/svg",item.brand+item.gadget+"_3.svg"),item.brand + "/svg/" + item.brand+item.gadget+"_3.svg",DependencyService.Get<IMypath>().GetImage(item.brand+"/move",item.brand+item.store+".png"));
			}
		}
		void DisplayImage(string imageuri,string imageuri2,string imageuri3,string imagecheck,string moveuri){
			try {
				// By default the page stacks all three images at width wItem.
				string htmlStr = "<html><body><center><img src='" + imageuri + "' width='"+wItem+"' style='vertical-align:text-top;' /><img src='" + imageuri2 + "' width='"+wItem+"' style='vertical-align:text-top;' /><img src='" + imageuri3 + "' width='"+wItem+"' style='vertical-align:text-top;' /></center></body></html>";
				string moveStr = "<html><body><center><img src='" + moveuri + "' width='"+App.WebviewW2+"' style='vertical-align:text-top;' /></center></body></html>";
				// When CheckFile reports the "_3" path, the page is cut back to the first image
				// only.
				if(DependencyService.Get<IMypath>().CheckFile(imagecheck)){
					htmlStr = "<html><body><center><img src='" + imageuri + "' width='"+wItem+"' style='vertical-align:text-top;' /></center></body></html>";
				}
				if(Device.OS == TargetPlatform.WinPhone){
				// On Windows Phone all three Image controls receive the first image; htmlStr is
				// built but not used on this path.
				storeImage.Source = imageuri;
				storeImage2.Source = imageuri;
				storeImage3.Source = imageuri;
				moveImage.Source = moveuri;
				}else{
					
				imgView.Source = new HtmlWebViewSource { Html = htmlStr }; 
				imgView2.Source = new HtmlWebViewSource { Html = htmlStr }; 
				imgView3.Source = new HtmlWebViewSource { Html = htmlStr }; 
				moveView.Source = new HtmlWebViewSource { Html = moveStr }; 
				}
			} catch (Exception) {
			}
		}
		int PMultiChange(int source){
			// Scales by App.PMulti and truncates toward zero: 10 with a multiplier of 1.55 gives
			// 15.5, returned as 15.
			return (int)(source * App.PMulti);
		}
	}
}
