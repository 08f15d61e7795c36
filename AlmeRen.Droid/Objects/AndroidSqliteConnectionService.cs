/*
 * Gives the core's SQLite services one shared connection to a database file in the app's personal
 * folder, opened on first request.
 */
using System;
using SQLite;
using System.IO;
using AlmeRen.Core.Services.SQLServices;

namespace AlmeRen.Droid.Objects
{
    public class AndroidSqliteConnectionService : ISqliteConnectionService
    {
        const string FileName = "File.sqlite3";
        SQLiteConnection _connection;

        public SQLiteConnection GetAsyncConnection()
        {
            // The first call opens File.sqlite3 under the Personal folder; each later call returns
            // that same connection.
            if (_connection==null) {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileName);

                _connection = new SQLiteConnection(path);
            }
            return _connection;
        }
	}
}
