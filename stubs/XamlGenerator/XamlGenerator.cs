// Stands in for Xamarin.Forms' XAML build step: gives each x:Class its x:Name fields and an InitializeComponent()
// that builds the page from its .xaml (an embedded resource) through Xamarin.Forms.Xaml.XamlLoader.
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlGenerator
{
	[Generator]
	public class XamlGenerator : IIncrementalGenerator
	{
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

		public void Initialize(IncrementalGeneratorInitializationContext context)
		{
			var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml")).Select((f, _) => f.GetText().ToString());
			context.RegisterSourceOutput(files, (output, text) => {
				var root = XDocument.Parse(text).Root;
				var cls = (string)root.Attribute(X + "Class");
				var dot = cls.LastIndexOf('.');
				var named = root.Descendants().Where(e => e.Attribute(X + "Name") != null).Select(e => (name: (string)e.Attribute(X + "Name"), type: TypeOf(e))).ToList();
				var code = new StringBuilder($"namespace {cls.Substring(0, dot)}\n{{\n\tpartial class {cls.Substring(dot + 1)}\n\t{{\n");
				foreach (var (name, type) in named)
					code.Append($"\t\t{type} {name};\n");
				code.Append("\t\tvoid InitializeComponent()\n\t\t{\n\t\t\tvar names = global::Xamarin.Forms.Xaml.XamlLoader.Load(this);\n");
				foreach (var (name, type) in named)
					code.Append($"\t\t\t{name} = ({type})names[\"{name}\"];\n");
				output.AddSource(cls + ".g.cs", code.Append("\t\t}\n\t}\n}\n").ToString());
			});
		}

		static string TypeOf(XElement e)
		{
			var ns = e.Name.NamespaceName;
			// Takes every element outside a clr-namespace XML namespace as a Xamarin.Forms type,
			// whereas Xamarin.Forms resolves other XML namespaces through XmlnsDefinition
			// attributes.
			return "global::" + (ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "Xamarin.Forms") + "." + e.Name.LocalName;
		}
	}
}
