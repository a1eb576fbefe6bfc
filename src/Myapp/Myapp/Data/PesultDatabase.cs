/*
 * Wraps the Pesult table on the connection from the registered ISQLite service: it counts rows,
 * inserts rows and stamps the row with the highest itemid.
 */
using System;
using System.Linq;
using SQLite.Net;
using Xamarin.Forms;

namespace Myapp
{
	public class PesultDatabase
	{
		SQLiteConnection database;
		public PesultDatabase()
		{
			database = DependencyService.Get<ISQLite>().GetConnection();
			database.CreateTable<Pesult>();
		}
		public int GetCount()
		{
			return database.Table<Pesult>().Count();
		}
		public int SaveItem(Pesult item)
		{
			return database.Insert(item);
		}
		// Stamps the newest favourite with the current date and time.
		public void UpdateStamp()
		{
			// With no rows, First throws InvalidOperationException.
			var pesult = database.Table<Pesult>().OrderByDescending(x => x.itemid).First();
			pesult.stampx = DateTime.Now.ToString();
			database.Update(pesult);
		}
	}
}
