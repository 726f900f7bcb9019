using System.IO;
using System.Linq;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Core.DbSupport;
using MvvmCross.Platform;
using SQLite;
using Xunit;

namespace LanreRo.Tests
{
	[Collection("App")]
	public class MigratorTests
	{
		readonly AppFixture _app;
		public MigratorTests(AppFixture app) { _app = app; }

		[Fact]
		public void Start_MigratesTheDatabaseOnceAndRecordsVersion()
		{
			// The app's start ran Schema's steps on the database in its files folder; a second run must skip them
			// (ALTER TABLE would fail on a rerun).
			Migrator.Instance.DoIt();

			Assert.Equal("7", Mvx.Resolve<ISysInfoDao>().Find("SCHEMA_VERSION").Value);
			using (var db = new SQLiteConnection(Path.Combine(_app.DataDir, "files", "calnetro.db")))
			{
				var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
				Assert.Subset(tables.ToHashSet(), new[] { "USER", "SYSINFO", "REPORT", "REPORTTEMPLATE", "TEMPLATEROLE", "MESSAGE" }.ToHashSet());
				var userColumns = db.GetTableInfo("USER").Select(c => c.Name).ToList();
				Assert.Contains("ParentId", userColumns);
				Assert.Contains("RoleId", userColumns);
			}
		}
	}
}
