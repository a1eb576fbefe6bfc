// Stands in for the app's two web servers, which cannot be had here: service.example's storeq3.php, answered from the app's
// own seed data, and quranapi's verse API, answered with a verse at random from verses.json. Callers reach it as their HTTP proxy.
using System.Text.Json.Nodes;

public static class StandInServer
{
	// dotnet run --project stubs/Services -- PORT
	public static void Main(string[] args) => Build(int.Parse(args[0])).Run();

	public static WebApplication Build(int port)
	{
		var server = WebApplication.Create();
		server.Urls.Add("http://127.0.0.1:" + port);
		var stores = Read("seed.json")["Store"].AsArray();
		var verses = Read("verses.json").AsArray();
		server.MapGet("/parse/learnshalat/storeq3.php", (int gadgetid) => new { value = new { items = stores.Where(store => (int)store["priceold"] == gadgetid) } });
		server.MapGet("/api/verse/", () => verses[Random.Shared.Next(verses.Count)]);
		return server;
	}

	static JsonNode Read(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)));
}
