// Stands in for Xamarin.Forms' XAML loading: builds a page's element tree from its .xaml, an embedded resource of the page's assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
	public static class XamlLoader
	{
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

		// Returns the elements by their x:Name.
		public static Dictionary<string, object> Load(Page page)
		{
			var names = new Dictionary<string, object>();
			using (var stream = page.GetType().Assembly.GetManifestResourceStream(page.GetType().Name + ".xaml"))
				Build(XElement.Load(stream), page, page, names);
			return names;
		}

		static object Build(XElement xml, object target, Page page, Dictionary<string, object> names)
		{
			var type = target.GetType();
			foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
			{
				var name = attribute.Name.LocalName;
				if (attribute.Name == X + "Name")
					names[((Element)target).XName = attribute.Value] = target;
				else if (attribute.Name.Namespace == X)
					continue;
				else if (name.Contains("."))
				{
					var setter = TypeOf("Xamarin.Forms." + name.Split('.')[0], "Xamarin.Forms").GetMethod("Set" + name.Split('.')[1]);
					setter.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
				}
				else if (type.GetEvent(name) is EventInfo handler)
					handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, page, attribute.Value));
				else
				{
					var property = type.GetProperty(name);
					property.SetValue(target, Convert(attribute.Value, property.PropertyType));
				}
			}
			foreach (var child in xml.Elements())
			{
				var clr = child.Name.NamespaceName.StartsWith("clr-namespace:") ? child.Name.NamespaceName.Substring(14).Split(';') : null;
				// Every child element is built as an object, so property elements such as
				// <ContentPage.Content> are not read the way Xamarin.Forms reads them.
				var childType = clr == null ? TypeOf("Xamarin.Forms." + child.Name.LocalName, "Xamarin.Forms") : TypeOf(clr[0] + "." + child.Name.LocalName, clr[1].Substring(9));
				var view = Build(child, Activator.CreateInstance(childType), page, names);
				if (target is Layout layout)
					layout.Children.Add((View)view);
				else
					type.GetProperty("Content").SetValue(target, view);
			}
			return target;
		}

		static Type TypeOf(string name, string assembly) => Type.GetType(name + ", " + assembly, true);

		// Attribute text as the property's type: enums, bounds, named static values (Color), image file names, numbers and bools.
		static object Convert(string text, Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type == typeof(Rectangle))
			{
				var numbers = text.Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
				return new Rectangle(numbers[0], numbers[1], numbers[2], numbers[3]);
			}
			var named = type.GetField(text, BindingFlags.Public | BindingFlags.Static);
			if (named != null)
				return named.GetValue(null);
			var fromString = type.GetMethod("op_Implicit", new[] { typeof(string) });
			if (fromString != null)
				return fromString.Invoke(null, new object[] { text });
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
