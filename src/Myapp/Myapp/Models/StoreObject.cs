/*
 * A JSON shape whose value holds an array of Store items.
 */
namespace Myapp
{
	public class StoreObject
	{
		public StoreValue value { get; set; }
	}
	public class StoreValue
	{
		public Store[] items { get; set; }
	}
}
