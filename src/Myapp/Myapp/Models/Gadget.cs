/*
 * A row of the Gadget table, keyed by itemid. The three-argument constructor sets only brand and
 * the two prices, which leaves itemid at 0 and the strings null.
 */
using SQLite;

namespace Myapp
{
	public class Gadget
	{
		public Gadget() { }
		public Gadget(string brand, int pricenew, int priceold)
		{
			this.brand = brand;
			this.pricenew = pricenew;
			this.priceold = priceold;
		}
		[PrimaryKey]
		public int itemid { get; set; }
		public string brand { get; set; }
		public string gadget { get; set; }
		public string description { get; set; }
		public string image1 { get; set; }
		public string image2 { get; set; }
		public int pricenew { get; set; }
		public int priceold { get; set; }
	}
}
