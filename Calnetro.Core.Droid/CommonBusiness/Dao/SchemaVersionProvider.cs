/*
 * Supplies Android-side facts to the shared core: the schema version kept as the SCHEMA_VERSION
 * row through SysInfoDao, the database file size, space on the files-directory partition, and the
 * package id, versions and BaseUrl manifest value. The Android globals and the connection factory
 * are resolved from Resolver.CurrentResolver when first needed, so the resolver must be populated
 * before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calnetro.Core.CommonBusiness.Dao.Contract;
using System.IO;
using Calnetro.Core.Core.Cross.Db;
using MvvmCross.Platform.Droid;
using Calnetro.Core.Configuration;
using Calnetro.Core;
using Calnetro.Core.Core;
using Calnetro.Core.Core.DbSupport;
using Android.Content.PM;

namespace Calnetro.Core.Droid.CommonBusiness.Dao
{
    public class SchemaVersionProvider : ISchemaVersionProvider
    {
        public SchemaVersionProvider(IConfigurator configurator)
        {
            // SysInfoDao is never assigned in this class, so it must be set through this call or
            // the public setter before GetVersion or SetVersion runs.
            configurator.Configure(this);
        }

        public ISysInfoDao SysInfoDao { get; set; }

        public int GetVersion()
        {
            // Starts from "0" so that a failed lookup below reports version 0.
            SysInfo sysInfo = new SysInfo
            {
                Value = "0"
            };

            // Any exception from the DAO is swallowed and the default is kept, and a null from
            // Find also yields 0; a stored value that is not an integer makes int.Parse throw
            // outside this guard.
            try
            {
                SysInfoDao.List(true);
                sysInfo = SysInfoDao.Find("SCHEMA_VERSION");

            }
            catch (Exception)
            {

            }

            return sysInfo == null ? 0 : int.Parse(sysInfo.Value);
        }

        public bool SetVersion(int version)
        {
            var sysInfo = new SysInfo
            {
                Key = "SCHEMA_VERSION",
                Value = version.ToString()
            };

            // Save's outcome is not inspected: the method returns true unless Save throws.
            SysInfoDao.Save(sysInfo);
            return true;
        }

        public long GetDbSize()
        {
            string documents = AndroidGlobals.ApplicationContext.FilesDir.AbsolutePath;
            string database = Resolver.CurrentResolver.Resolve<ISQLiteConnectionFactory>().Connection;
            // This is the same location ConnectionFactory.Create uses, the files directory joined
            // with the factory's Connection name; a missing file reports 0.
            string path = Path.Combine(documents, database);

            if (File.Exists(path))
            {
                FileInfo f = new FileInfo(path);
                return f.Length;
            }
            return 0;
        }

        public long GetFolderSize()
        {
            // TotalSpace and UsableSpace describe the whole partition holding the files directory,
            // not the bytes stored in it.
            return AndroidGlobals.ApplicationContext.FilesDir.TotalSpace;
        }

        public long GetFreeSize()
        {
            return AndroidGlobals.ApplicationContext.FilesDir.UsableSpace;
        }

        public string GetAppId()
        {
            return AndroidGlobals.ApplicationContext.PackageName.Replace("_", "-");
        }

        public string GetAppVersion()
        {
            return AndroidGlobals.ApplicationContext.PackageManager.GetPackageInfo(AndroidGlobals.ApplicationContext.PackageName, 0).VersionName;
        }

        public string GetBundleVersion()
        {
            return AndroidGlobals.ApplicationContext.PackageManager.GetPackageInfo(AndroidGlobals.ApplicationContext.PackageName, 0).VersionCode.ToString();
        }

        public string GetServerUrl()
        {
            ApplicationInfo appInfo = AndroidGlobals.ApplicationContext.PackageManager.GetApplicationInfo(AndroidGlobals.ApplicationContext.PackageName, PackageInfoFlags.MetaData);
            return appInfo.MetaData.GetString("BaseUrl");
        }
        private IMvxAndroidGlobals _androidGlobals;
        public IMvxAndroidGlobals AndroidGlobals
        {
            get
            {
                _androidGlobals = _androidGlobals ?? Resolver.CurrentResolver.Resolve<IMvxAndroidGlobals>();
                return _androidGlobals;
            }
        }
    }
}
