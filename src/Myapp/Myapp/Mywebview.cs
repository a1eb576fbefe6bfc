/*
 * Declares thin Xamarin.Forms view subclasses with no behavior of their own, plus an HtmlView that
 * exposes a bindable string Content.
 */
using System.Linq.Expressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
	public class Mywebview : WebView
	{
		public Mywebview(){}
	}
	public class Mybigimage : Image
	{
		public Mybigimage(){}
	}
	public class HtmlView : View
	{
		/// <summary>
		/// The default is null and binding flows one way from source to view; the getter casts the
		/// stored value to string.
		/// </summary>
		public static readonly BindableProperty ContentProperty = BindableProperty.Create<HtmlView, object>(
															p => p.Content, null, BindingMode.OneWay);
		public HtmlView(){}
		public string Content {
			get { return (string)GetValue (ContentProperty); }
			set { SetValue (ContentProperty, value); }
		}
	}
}
