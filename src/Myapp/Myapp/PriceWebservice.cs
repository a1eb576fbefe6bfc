/*
 * Fetches the stores for a parent gadget id from a web service as JSON and returns them as an
 * array.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Myapp
{
	public class PriceWebservice
	{
	    public PriceWebservice(){}
	    /// <summary>
	    /// Requests storeq3.php with the id relative to the base address and deserializes while
	    /// ignoring null values. Any exception, including a null wrapper or value, gives an empty
	    /// array.
	    /// </summary>
	    public async Task<Store[]> GetStoreJsonAsync (int parent){
	    	HttpClient httpClient = new HttpClient(); httpClient.BaseAddress = new Uri("http://service.example/parse/learnshalat/");
	    	try{
				var response = await httpClient.GetAsync("storeq3.php?gadgetid=" + parent);
		        // Result blocks until the response body has been read.
		        string result = response.Content.ReadAsStringAsync().Result;
		        var store = JsonConvert.DeserializeObject<StoreObject>(result, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
				return store.value.items;
			}catch(System.NullReferenceException){
			}catch(Exception){
			}
			return new Store[]{};
		}
	}
}
