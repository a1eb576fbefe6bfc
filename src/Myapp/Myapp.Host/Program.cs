using System;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using Xamarin.Forms;

namespace Myapp
{
	// The platform head: does the phone's part here, as Myapp.Droid would.
	public static class Program
	{
		public static void Main(string[] args)
		{
			var dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Myapp");
			TextHost.Run(Start(dataFolder), Console.In, Console.Out);
		}

		// Registers the platform services with DependencyService and makes the App, its files in dataFolder.
		public static App Start(string dataFolder)
		{
			Directory.CreateDirectory(dataFolder);
			DependencyService.Register<IMypath>(new Mypath(dataFolder));
			DependencyService.Register<IMycompress>(new Mycompress(dataFolder));
			DependencyService.Register<ISQLite>(new Sqlite(dataFolder));
			DependencyService.Register<IMysound>(new Mysound(dataFolder));
			DependencyService.Register<IMyadmobinter>(new Myadmobinter());
			DependencyService.Register<IGAService>(new GAService());
			return new App();
		}
	}

	class Mypath(string dataFolder) : IMypath
	{
		public string GetImage(string foldername, string filename) => Path.Combine(dataFolder, foldername, filename);
		// True when the file is not there yet.
		public bool CheckFile(string filename) => !File.Exists(Path.Combine(dataFolder, filename));
	}

	// Unpacks an asset pack shipped beside the app into the data folder.
	class Mycompress(string dataFolder) : IMycompress
	{
		public void Extract(string filename)
		{
			using var pack = new GZipStream(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)), CompressionMode.Decompress);
			TarFile.ExtractToDirectory(pack, dataFolder, true);
		}
		public void ExtractShow(string filename) => Extract(filename);
	}

	class Sqlite(string dataFolder) : ISQLite
	{
		public SQLite.Net.SQLiteConnection GetConnection() => new SQLite.Net.SQLiteConnection(Path.Combine(dataFolder, "Myapp.db3"));
	}
}
