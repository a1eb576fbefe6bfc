/*
 * Opens the Gadget and Store tables on the ISQLite connection and fills both from the embedded
 * seed.json when the Store table is empty. It then answers the app's lookups by brand, priceold
 * and pricenew. Each list query ends in ToList, so callers get rows that are already read rather
 * than a query that runs again on every enumeration.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SQLite.Net;
using Xamarin.Forms;

namespace Myapp
{
	public class StoreDatabase
	{
		SQLiteConnection database;
		public StoreDatabase()
		{
			database = DependencyService.Get<ISQLite>().GetConnection();
			database.CreateTable<Gadget>();
			database.CreateTable<Store>();
			// The seed is read only while Store has no rows, so later starts keep whatever the
			// tables already hold.
			if (database.Table<Store>().Count() == 0)
			{
				// The app's content: the Gadget and Store rows of seed.json.
				using (var reader = new StreamReader(typeof(StoreDatabase).Assembly.GetManifestResourceStream("seed.json")))
				{
					var seed = JObject.Parse(reader.ReadToEnd());
					database.InsertAll(seed["Gadget"].ToObject<Gadget[]>());
					database.InsertAll(seed["Store"].ToObject<Store[]>());
				}
			}
		}
		public Gadget GetGadget(string brand)
		{
			return database.Table<Gadget>().Where(x => x.brand == brand).First();
		}
		public IEnumerable<Store> GetItemsAll2()
		{
			return database.Table<Store>().Where(x => x.brand == "d1").OrderBy(x => x.pricenew).ToList();
		}
		public IEnumerable<Store> GetItemsLinkAll(int link)
		{
			return database.Table<Store>().Where(x => x.priceold == link).OrderBy(x => x.pricenew).ToList();
		}
		public List<Store> GetItemsKeyon(string brand, int priceold)
		{
			return database.Table<Store>().Where(x => x.brand == brand && x.priceold == priceold).ToList();
		}
		public int GetCountGadget(string brand, int priceold)
		{
			return database.Table<Store>().Where(x => x.brand == brand && x.priceold == priceold).Count();
		}
		public int GetKeyon(int priceold, int pricenew)
		{
			// First throws InvalidOperationException when no Store row has both prices, as
			// GetGadget does for an unknown brand.
			return database.Table<Store>().Where(x => x.priceold == priceold && x.pricenew == pricenew).First().itemid;
		}
	}
}
