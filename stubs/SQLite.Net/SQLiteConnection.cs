// Stands in for SQLite.Net-PCL, which is not served here: its SQLiteConnection hands on to sqlite-net-pcl's, which does the real work.
namespace SQLite.Net
{
	public class SQLiteConnection : SQLite.SQLiteConnection
	{
		public SQLiteConnection(string databasePath) : base(databasePath) { }
	}
}
