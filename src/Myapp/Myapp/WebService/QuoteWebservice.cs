/*
 * Fetches one quote over HTTP and deserializes it into a QuoteJson with Newtonsoft, skipping null
 * JSON values. Any exception yields an empty QuoteJson, so callers get an object with null
 * properties instead of an error.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Myapp
{
    public class QuoteWebservice
    {
        public QuoteWebservice()
        {

        }
        public async Task<QuoteJson> GetQuoteJsonAsync()
        {
            try
            {

                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri("http://quranapi.azurewebsites.net/api/verse/?lang=en");

                // An empty relative URI requests the base address itself, query string included.
                var response = await client.GetAsync(string.Empty);
                string jsonContent = response.Content.ReadAsStringAsync().Result;

                var serializerSettings = new JsonSerializerSettings();

                serializerSettings.NullValueHandling = NullValueHandling.Ignore;
                return JsonConvert.DeserializeObject<QuoteJson>(jsonContent, serializerSettings);

            }
            catch (NullReferenceException)
            {
                return new QuoteJson();
            }
            catch(Exception)
            {
                return new QuoteJson();
            }

        }
    }

}
