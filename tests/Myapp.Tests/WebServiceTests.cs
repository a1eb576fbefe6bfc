using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Myapp.Tests
{
	// The web services' calls, through the stand-in server as their HTTP proxy.
	public class WebServiceTests
	{
		static async Task<Microsoft.AspNetCore.Builder.WebApplication> StartServer()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			// DefaultProxy is static, so it applies to every HttpClient in the process that uses
			// the default proxy.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			var server = StandInServer.Build(port);
			await server.StartAsync();
			return server;
		}

		[Fact]
		public async Task PriceWebservice_GetsTheStoresOfAGadget()
		{
			var server = await StartServer();
			Assert.Equal(new[] { "h1", "h2", "h3", "h4", "h5" }, (await new PriceWebservice().GetStoreJsonAsync(2)).Select(x => x.gadget));
			Assert.Empty(await new PriceWebservice().GetStoreJsonAsync(7));
			await server.StopAsync();
			// With the server stopped the request fails, and the client gives an empty list.
			Assert.Empty(await new PriceWebservice().GetStoreJsonAsync(2));
		}

		[Fact]
		public async Task QuoteWebservice_GetsAVerse()
		{
			var server = await StartServer();
			var verse = await new QuoteWebservice().GetQuoteJsonAsync();
			Assert.NotEmpty(verse.Text);
			Assert.NotEmpty(verse.ChapterName);
			await server.StopAsync();
			// With the server down the client still returns a verse object, only with a null Text.
			Assert.Null((await new QuoteWebservice().GetQuoteJsonAsync()).Text);
		}

		[Fact]
		public void DownloadBytesProgress_TellsHowMuchIsReceived()
		{
			var part = new DownloadBytesProgress("d1e1.tar.gz", 25, 200);
			// 25 of 200 bytes gives 25 / 200 × 100 = 12.5 percent and not finished; 200 of 200
			// gives 100 and finished.
			Assert.Equal((12.5f, false), (part.PercentComplete, part.IsFinished));
			var whole = new DownloadBytesProgress("d1e1.tar.gz", 200, 200);
			Assert.Equal((100f, true), (whole.PercentComplete, whole.IsFinished));
		}
	}
}
