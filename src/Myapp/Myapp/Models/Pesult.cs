/*
 * A row of the Pesult table, keyed by itemid; stampx holds date-time text.
 */
using SQLite;

namespace Myapp
{
	public class Pesult
	{
		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public int pricenew { get; set; }
		public int priceold { get; set; }
		public string description { get; set; }
		public string stampx { get; set; }
	}
}
