// Stands in for Xamarin.Forms, which is not served here: only the types and members that the app calls,
// with no layout, measuring, styles or drawing. The phone's screen and touch are the TextHost.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Xamarin.Forms
{
	public enum TargetPlatform { iOS, Android, WinPhone }
	public enum BindingMode { OneWay, TwoWay }
	public enum TextAlignment { Start, Center, End }
	public enum FontAttributes { None, Bold, Italic }
	public enum Aspect { AspectFit, AspectFill, Fill }
	public enum StackOrientation { Vertical, Horizontal }
	public enum LayoutOptions { Start, Center, End, FillAndExpand }
	[Flags] public enum AbsoluteLayoutFlags { None = 0, PositionProportional = 3, All = 15 }

	public struct Color
	{
		public string Hex;
		public static readonly Color Transparent = FromHex("00000000"), Black = FromHex("000000");
		public static Color FromHex(string hex) => new Color { Hex = hex };
	}

	public struct Font
	{
		public double FontSize;
		public FontAttributes FontAttributes;
		public static Font SystemFontOfSize(double size, FontAttributes attributes) => new Font { FontSize = size, FontAttributes = attributes };
	}

	public struct Thickness
	{
		public double Left, Top, Right, Bottom;
		public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	public struct Rectangle
	{
		public double X, Y, Width, Height;
		public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
	}

	public class BindableProperty
	{
		internal object DefaultValue;
		public static BindableProperty Create<TDeclarer, TPropertyType>(Expression<Func<TDeclarer, TPropertyType>> getter, TPropertyType defaultValue, BindingMode defaultBindingMode = BindingMode.OneWay)
			=> new BindableProperty { DefaultValue = defaultValue };
	}

	public class BindableObject
	{
		readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
		readonly Dictionary<BindableProperty, string> bindings = new Dictionary<BindableProperty, string>();
		object bindingContext;

		public object BindingContext
		{
			get => bindingContext;
			set
			{
				bindingContext = value;
				foreach (var binding in bindings)
					Apply(binding.Key, binding.Value);
				OnBindingContextChanged();
				if (this is Element element)
					foreach (var kid in element.Kids)
						kid.BindingContext = value;
			}
		}
		protected virtual void OnBindingContextChanged() { }
		public object GetValue(BindableProperty property) => values.TryGetValue(property, out var value) ? value : property.DefaultValue;
		/// <summary>
		/// Stores the value without raising any change notification, whereas Xamarin.Forms notifies
		/// bindings and property-changed handlers.
		/// </summary>
		public void SetValue(BindableProperty property, object value) => values[property] = value;
		public void SetBinding(BindableProperty property, string path)
		{
			bindings[property] = path;
			Apply(property, path);
		}
		void Apply(BindableProperty property, string path)
		{
			// The path is read from the context once, when the binding or context is set;
			// Xamarin.Forms also updates the target when the source raises PropertyChanged.
			if (bindingContext != null)
				SetValue(property, bindingContext.GetType().GetProperty(path)?.GetValue(bindingContext));
		}
	}

	public class DataTemplate
	{
		readonly Type type;
		public DataTemplate(Type type) { this.type = type; }
		public object CreateContent() => Activator.CreateInstance(type);
	}

	public static class DependencyService
	{
		static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		public static void Register<T>(T implementation) where T : class => services[typeof(T)] = implementation;
		public static T Get<T>() where T : class => services.TryGetValue(typeof(T), out var service) ? (T)service : null;
	}

	public static class Device
	{
		class Timer { public TimeSpan Interval, Due; public Func<bool> Callback; }
		static readonly List<Timer> timers = new List<Timer>();
		static TimeSpan clock;

		/// <summary>
		/// Always reports Android, so OnPlatform always returns its Android argument; Xamarin.Forms
		/// reports the platform the app is actually running on.
		/// </summary>
		public static TargetPlatform OS => TargetPlatform.Android;
		public static T OnPlatform<T>(T iOS, T Android, T WinPhone) => OS == TargetPlatform.iOS ? iOS : OS == TargetPlatform.Android ? Android : WinPhone;
		/// <summary>
		/// The timer only fires when the host calls Wait to advance the clock; Xamarin.Forms fires
		/// it on real elapsed time.
		/// </summary>
		public static void StartTimer(TimeSpan interval, Func<bool> callback) => timers.Add(new Timer { Interval = interval, Due = clock + interval, Callback = callback });
		public static void BeginInvokeOnMainThread(Action action)
		{
			var main = SynchronizationContext.Current;
			if (main == null)
				action();
			else
				main.Post(_ => action(), null);
		}

		// The host's clock: runs each timer that falls due within the time waited, in order, and the main thread's work after it.
		internal static void Wait(TimeSpan time, Action pump)
		{
			var end = clock + time;
			Timer next;
			while ((next = timers.Where(t => t.Due <= end).OrderBy(t => t.Due).FirstOrDefault()) != null)
			{
				clock = next.Due;
				if (next.Callback())
					next.Due += next.Interval;
				else
					timers.Remove(next);
				pump();
			}
			clock = end;
		}
	}
}
