/*
 * Reads one value from the current package's manifest meta-data and returns null when the key is
 * absent.
 */
using Android.Content;
using Android.Content.PM;
using MvvmCross.Platform.Droid;
using Calnetro.Core.Configuration;

namespace Calnetro.Core.Droid.Configuration.Droid
{
    public class BundlePropertyReader : IPropertyReader
    {
        private IMvxAndroidGlobals _androidGlobals;
        public IMvxAndroidGlobals AndroidGlobals
        {
            get
            {
                _androidGlobals = _androidGlobals ?? Core.Resolver.CurrentResolver.Resolve<MvvmCross.Platform.Droid.IMvxAndroidGlobals>();
                return _androidGlobals;
            }
        }

        public string GetProperty(string strVal)
        {
            ApplicationInfo appInfo;

            appInfo = AndroidGlobals.ApplicationContext.PackageManager.GetApplicationInfo(AndroidGlobals.ApplicationContext.PackageName, PackageInfoFlags.MetaData);
            
            if (appInfo.MetaData.ContainsKey(strVal))
            {
                // Get followed by ToString returns non-string meta-data, such as integers or
                // booleans, as text, where Bundle.GetString would give null.
                return appInfo.MetaData.Get(strVal).ToString();
            }
            else
            {
                return null;
            }
        }
    }
}
