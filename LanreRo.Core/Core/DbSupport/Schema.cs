/*
 * Registers seven database schema steps, keyed 1 to 7, with the shared migrator. App constructs
 * this class just before the migrator runs them. Each step opens its own SQLite connection,
 * applies its DDL and records its version number through the version provider. Each step returns
 * true, and the connection is disposed when the method ends.
 */
using Calnetro.Core.Core;
using Calnetro.Core.Core.DbSupport;
using static Calnetro.Core.Core.Resolver;

namespace LanreRo.Core.Core.DbSupport
{
	public class Schema
	{
		public Schema()
		{
			Migrator.Instance.Add(1, Version1);
			Migrator.Instance.Add(2, Version2);
			Migrator.Instance.Add(3, Version3);
			Migrator.Instance.Add(4, Version4);
			Migrator.Instance.Add(5, Version5);
			Migrator.Instance.Add(6, Version6);
			Migrator.Instance.Add(7, Version7);
		}

		public bool Version1()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			// Each row keeps a few searchable columns alongside Value, which holds the remaining
			// data.
			db.Execute("CREATE TABLE IF NOT EXISTS USER (Id TEXT UNIQUE, Name TEXT, Email TEXT, Username TEXT, Password TEXT, Phone TEXT, Role INTEGER, Status INTEGER, Value TEXT)");
			// A generic key/value table where Key is the primary key, so each key appears at most
			// once.
			db.Execute("CREATE TABLE IF NOT EXISTS SYSINFO (Key TEXT PRIMARY KEY, Value TEXT)");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(1);

			return true;
		}

		public bool Version2()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			db.Execute("CREATE TABLE IF NOT EXISTS REPORT (Id TEXT UNIQUE, Status INTEGER, Value TEXT)");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(2);

			return true;
		}

		/// <summary>
		/// Unlike the CREATE statements, ADD COLUMN has no IF NOT EXISTS guard, and SQLite rejects
		/// adding a column that already exists, so this step must run only once per database.
		/// </summary>
		public bool Version3()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			db.Execute("ALTER TABLE USER ADD COLUMN ParentId TEXT");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(3);

			return true;
		}

		public bool Version4()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			// Like the previous step, this fails in SQLite if the column is already present.
			db.Execute("ALTER TABLE USER ADD COLUMN RoleId TEXT");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(4);

			return true;
		}

		public bool Version5()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			// The same Id/Status/Value layout as REPORT, plus a Label column.
			db.Execute("CREATE TABLE IF NOT EXISTS REPORTTEMPLATE (Id TEXT UNIQUE, Status INTEGER, Value TEXT, Label TEXT)");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(5);

			return true;
		}

		public bool Version6()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			db.Execute("CREATE TABLE IF NOT EXISTS TEMPLATEROLE (Id TEXT UNIQUE, Value TEXT, Label TEXT)");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(6);

			return true;
		}

		public bool Version7()
		{
			//init new instance of sqlite connection
			using var db = CurrentResolver.Resolve<Calnetro.Core.Core.Cross.Db.ISQLiteConnectionFactory>().Create();
			// Id is the primary key here, whereas the earlier tables use UNIQUE.
			db.Execute("CREATE TABLE IF NOT EXISTS MESSAGE (Id TEXT PRIMARY KEY, Status INTEGER, Value TEXT)");
			CurrentResolver.Resolve<ISchemaVersionProvider>().SetVersion(7);

			return true;
		}
	}
}
