/*
 * List cell that shows a bound item's description in bold, and on iOS grows its row height with
 * the description's length. The constructor builds labels that bind by property name.
 * OnBindingContextChanged reads the new context as a Pesult and adds an extra height, which
 * PMultiChange scales by App.PMulti.
 */
using Xamarin.Forms;

namespace Myapp
{
    public class PesultCell : ViewCell
    {
		public PesultCell()
		{
			var descriptionLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FMicro, App.FMicro, App.FSmall),
                FontAttributes =FontAttributes.Bold,
			};

            // Binds to a property named description on the binding context; the name must match
            // exactly or the label shows nothing.
            descriptionLabel.SetBinding (Label.TextProperty, "description");


			var stampLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FFemto, App.FFemto, App.FPico),
			};

            stampLabel.SetBinding (Label.TextProperty, "stampx");

            View = new StackLayout
			{
				Padding = new Thickness (5, 5, 5, 5),
                Children = {
					descriptionLabel
                }

            };


		}
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (Device.OS == TargetPlatform.iOS)
            {
                 // If the context is not a Pesult, or its description is null, the cast or the
                 // Length read throws before any height is added, and the catch leaves Height
                 // unchanged.
                 try{
                     Pesult pesult = (Pesult)BindingContext;
                     // Thresholds are tested from largest down; with PMulti 1, a 100-character
                     // description exceeds 80 but not 120, so it adds 60 and then 15, giving 75 in
                     // total.
                     if (pesult.description.Length > PMultiChange(120))
                     {
                         this.Height += PMultiChange(75);
                     }
                     else if (pesult.description.Length > PMultiChange(80))
                     {
                         this.Height += PMultiChange(60);
                     }
                     else if (pesult.description.Length > PMultiChange(40))
                     {
                         this.Height += PMultiChange(45);
                     }
                     else
                     {
                         this.Height += PMultiChange(30);
                     }
                    this.Height += PMultiChange(15);
                }
                catch
                {
                    
                }

            }
        }
        /// <summary>
        /// Scales a base value by App.PMulti and truncates toward zero, e.g. 45 × 1.5 = 67.5
        /// becomes 67.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
	}
}
