using System;
using System.IO;
using System.Linq;
using Calnetro.Core.CommonBusiness.Dao;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using Calnetro.Core.Core;
using Calnetro.Core.Core.Cross.Db;
using Calnetro.Core.Core.DbSupport;
using LanreRo.Core.Core.DbSupport;
using MvvmCross.Platform;
using SQLite;
using Xunit;

namespace LanreRo.Tests
{
    public class MigratorTests
    {
        private class FileConnectionFactory : ISQLiteConnectionFactory
        {
            public string Connection { get; set; }
            public SQLiteConnection Create() { return Create(Connection); }
            public SQLiteConnection Create(string address) { return new SQLiteConnection(address, true); }
            public void Dispose() { }
        }

        // Portable stand-in for the Android SchemaVersionProvider: the version is the SCHEMA_VERSION row.
        private class SysInfoVersionProvider : ISchemaVersionProvider
        {
            public int GetVersion()
            {
                try { return int.Parse(Mvx.Resolve<ISysInfoDao>().Find("SCHEMA_VERSION")?.Value ?? "0"); }
                catch (SQLiteException) { return 0; }
            }
            public bool SetVersion(int version) { Mvx.Resolve<ISysInfoDao>().Save(new SysInfo { Key = "SCHEMA_VERSION", Value = version.ToString() }); return true; }
            public long GetDbSize() { throw new NotSupportedException(); }
            public long GetFolderSize() { throw new NotSupportedException(); }
            public long GetFreeSize() { throw new NotSupportedException(); }
            public string GetAppVersion() { throw new NotSupportedException(); }
            public string GetBundleVersion() { throw new NotSupportedException(); }
        }

        [Fact]
        public void DoIt_RunsSchemaStepsOnceAndRecordsVersion()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lanrero-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Resolver.CurrentResolver = new MvvmCrossDependencyResolver();
                Mvx.RegisterSingleton<ISQLiteConnectionFactory>(new FileConnectionFactory { Connection = Path.Combine(dir, "calnetro.db") });
                Mvx.RegisterSingleton<ISysInfoDao>(new SysInfoDao());
                Mvx.RegisterSingleton<ISchemaVersionProvider>(new SysInfoVersionProvider());

                new Schema();
                Migrator.Instance.DoIt();
                // A second run must skip the steps already applied (ALTER TABLE would fail on a rerun).
                Migrator.Instance.DoIt();

                Assert.Equal("6", Mvx.Resolve<ISysInfoDao>().Find("SCHEMA_VERSION").Value);
                using (var db = new SQLiteConnection(Path.Combine(dir, "calnetro.db")))
                {
                    var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
                    Assert.Subset(tables.ToHashSet(), new[] { "USER", "SYSINFO", "REPORT", "REPORTTEMPLATE", "TEMPLATEROLE" }.ToHashSet());
                    var userColumns = db.GetTableInfo("USER").Select(c => c.Name).ToList();
                    Assert.Contains("ParentId", userColumns);
                    Assert.Contains("RoleId", userColumns);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
