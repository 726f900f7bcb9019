/*
 * Declares creating SQLiteConnection objects, optionally for a given address, with a settable
 * Connection string and Dispose.
 */
using System;
using SQLite;

namespace Calnetro.Core.Core.Cross.Db
{
    public interface ISQLiteConnectionFactory
    {
        String Connection { get; set; }
        SQLiteConnection Create();
        SQLiteConnection Create(String address);
        void Dispose();
    }
}
