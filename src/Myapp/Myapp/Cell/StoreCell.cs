/*
 * A list row with one bold label. Its text is bound to the row's image1 when the display language
 * contains "Indonesia", and to image2 otherwise. The choice is made once, when the cell is built.
 */
using Myapp.Helpers;
using Xamarin.Forms;

namespace Myapp
{
	public class StoreCell : ViewCell
	{
		public StoreCell()
		{
			var titleLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black,
				FontSize = Device.OnPlatform(App.FMicro, App.FMicro, App.FSmall),
				FontAttributes = FontAttributes.Bold,
			};
			if (Settings.DisplayLanguage.Contains("Indonesia"))
			{
				titleLabel.SetBinding(Label.TextProperty, "image1");
			}
			else
			{
				titleLabel.SetBinding(Label.TextProperty, "image2");
			}
			View = new StackLayout
			{
				Padding = new Thickness(5, 5, 5, 5),
				Children = { titleLabel }
			};
		}
	}
}
