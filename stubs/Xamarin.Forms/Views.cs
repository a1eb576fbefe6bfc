// Stands in for Xamarin.Forms' views: they hold their values and children, and render themselves as lines of text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	public class Element : BindableObject
	{
		internal string XName;
		internal virtual IEnumerable<Element> Kids => Enumerable.Empty<Element>();
		internal IEnumerable<Element> All() => Kids.SelectMany(kid => kid.All()).Prepend(this);
		internal virtual void Render(List<string> lines)
		{
			foreach (var kid in Kids)
				if (!(kid is VisualElement visual) || visual.IsVisible)
					kid.Render(lines);
		}
		internal static IEnumerable<Element> One(Element element) => element == null ? Enumerable.Empty<Element>() : new[] { element };
	}

	public class VisualElement : Element
	{
		public bool IsVisible { get; set; } = true;
		/// <summary>
		/// Both size requests default to 0 in this stub, while Xamarin.Forms defaults them to -1,
		/// meaning no request.
		/// </summary>
		public double WidthRequest { get; set; }
		public double HeightRequest { get; set; }
		public Color BackgroundColor { get; set; }
	}

	public class View : VisualElement
	{
		public LayoutOptions HorizontalOptions { get; set; }
		public LayoutOptions VerticalOptions { get; set; }
	}

	public class Layout : View
	{
		public Thickness Padding { get; set; }
		public IList<View> Children { get; } = new List<View>();
		internal override IEnumerable<Element> Kids => Children;
	}

	public class StackLayout : Layout
	{
		public StackOrientation Orientation { get; set; }
	}

	public class Grid : Layout { }

	public class AbsoluteLayout : Layout
	{
		public const double AutoSize = -1;
		/// <summary>
		/// These do nothing in this stub, while Xamarin.Forms stores the bounds and flags on the
		/// view as attached properties.
		/// </summary>
		public static void SetLayoutBounds(BindableObject view, Rectangle bounds) { }
		public static void SetLayoutFlags(BindableObject view, AbsoluteLayoutFlags flags) { }
	}

	public class ScrollView : View
	{
		public View Content { get; set; }
		internal override IEnumerable<Element> Kids => One(Content);
	}

	public class Label : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create<Label, string>(label => label.Text, null);
		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
		public Color TextColor { get; set; }
		public double FontSize { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public Font Font { get; set; }
		public TextAlignment XAlign { get; set; }
		public TextAlignment YAlign { get; set; }
		public TextAlignment VerticalTextAlignment { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
		internal override void Render(List<string> lines)
		{
			if (!string.IsNullOrEmpty(Text))
				lines.Add(Text);
		}
	}

	public class ImageSource
	{
		public string File { get; private set; }
		/// <summary>
		/// Every string becomes a file source here, whereas Xamarin.Forms turns an absolute URI
		/// that is not a file URI into a UriImageSource.
		/// </summary>
		public static implicit operator ImageSource(string file) => new ImageSource { File = file };
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
		public Aspect Aspect { get; set; }
		internal override void Render(List<string> lines)
		{
			if (Source != null)
				lines.Add("image: " + Source.File);
		}
	}

	public class Button : View
	{
		public Font Font { get; set; }
		public event EventHandler Clicked;
		internal void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
		internal override void Render(List<string> lines) => lines.Add("[" + XName + "]");
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string oldTextValue, string newTextValue) { OldTextValue = oldTextValue; NewTextValue = newTextValue; }
		public string OldTextValue { get; }
		public string NewTextValue { get; }
	}

	public class SearchBar : View
	{
		string text;
		public string Text
		{
			get => text;
			set
			{
				var old = text;
				text = value;
				// Raises TextChanged even when the new text equals the old, while Xamarin.Forms
				// raises it only when the text actually changes.
				TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
			}
		}
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler SearchButtonPressed;
		internal override void Render(List<string> lines) => lines.Add("search " + XName + ": " + text);
	}

	public class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs(object selectedItem) { SelectedItem = selectedItem; }
		public object SelectedItem { get; }
	}

	public class ListView : View
	{
		IEnumerable itemsSource;
		object selectedItem;
		// A new source clears the selection, and the list tells its handlers so.
		public IEnumerable ItemsSource
		{
			get => itemsSource;
			set
			{
				itemsSource = value;
				if (selectedItem != null)
					SetSelected(null);
			}
		}
		public DataTemplate ItemTemplate { get; set; }
		public bool HasUnevenRows { get; set; }
		public int RowHeight { get; set; }
		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
		internal void Select(int index) => SetSelected(ItemsSource.Cast<object>().ElementAt(index));
		void SetSelected(object item)
		{
			selectedItem = item;
			ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item));
		}
		// Each row as its cell shows it: a cell made from the template, with the item as its BindingContext.
		internal override void Render(List<string> lines)
		{
			var number = 0;
			foreach (var item in ItemsSource ?? Enumerable.Empty<object>())
			{
				var cell = (Cell)ItemTemplate.CreateContent();
				cell.BindingContext = item;
				var row = new List<string>();
				cell.Render(row);
				lines.Add(++number + ". " + string.Join(" | ", row));
			}
		}
	}

	public class ActivityIndicator : View
	{
		public bool IsRunning { get; set; }
	}

	/// <summary>
	/// Empty in this stub, with none of the real Slider's Minimum, Maximum or Value properties or
	/// its ValueChanged event.
	/// </summary>
	public class Slider : View { }

	public class WebViewSource { }

	public class HtmlWebViewSource : WebViewSource
	{
		public string Html { get; set; }
	}

	public class WebView : View
	{
		public WebViewSource Source { get; set; }
		internal override void Render(List<string> lines)
		{
			if (Source is HtmlWebViewSource source)
				lines.Add("web: " + source.Html);
		}
	}

	public class Cell : Element
	{
		public double Height { get; set; }
	}

	public class ViewCell : Cell
	{
		public View View { get; set; }
		internal override IEnumerable<Element> Kids => One(View);
	}
}
