/*
 * A row of the Store table, keyed by itemid. StoreDatabase filters it by brand and priceold and
 * sorts it by pricenew.
 */
using SQLite;

namespace Myapp
{
	public class Store
	{
		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string gadget { get; set; }
		public string store { get; set; }
		public int pricenew { get; set; }
		public int priceold { get; set; }
		public string image1 { get; set; }
		public string image2 { get; set; }
		public string image3 { get; set; }
		public string image4 { get; set; }
		public string description { get; set; }
	}
}
