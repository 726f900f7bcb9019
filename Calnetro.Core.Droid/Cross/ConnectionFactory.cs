/*
 * Opens SQLite connections to database files in the app's private files directory, using
 * calnetro.db by default.
 */
using System;
using System.IO;
using SQLite;
using Calnetro.Core.Core.Cross.Db;

namespace Calnetro.Core.Droid.Cross
{
    public class ConnectionFactory : ISQLiteConnectionFactory
    {
        public ConnectionFactory()
        {
            Connection = "calnetro.db";
        }

        public string Connection { get; set; }

        public SQLiteConnection Create()
        {
            return Create(Connection);
        }

        public SQLiteConnection Create(string address)
        {
            var documents = Android.App.Application.Context.FilesDir.AbsolutePath;
            var path = Path.Combine(documents, address);
            // Each call opens a new connection that the caller must dispose, because Dispose here
            // releases nothing; DateTime values are stored as ticks.
            return new SQLiteConnection(path, storeDateTimeAsTicks: true);
        }

        public void Dispose()
        {
        }
    }
}
