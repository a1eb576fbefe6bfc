/*
 * Contract through which shared code gets a SQLite.Net connection from an implementation.
 */
using SQLite.Net;
using Xamarin.Forms;

namespace Myapp
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
