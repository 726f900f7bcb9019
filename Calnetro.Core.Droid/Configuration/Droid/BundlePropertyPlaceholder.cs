/*
 * Expands ${name} placeholders in a string with values from the app manifest's meta-data. Only
 * names added through Register can be looked up. ProcessProperty scans left to right and hands
 * each placeholder name to ResolvePlaceholder, which reads the current package's meta-data bundle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MvvmCross.Platform.Droid;
using Android.Content.PM;
using Calnetro.Core.Configuration;

namespace Calnetro.Core.Droid.Configuration.Droid
{
    public class BundlePropertyPlaceholder : IPropertyPlaceholder
    {
        public static readonly string DefaultPlaceholderPrefix = "${";
        public static readonly string DefaultPlaceholderSuffix = "}";

        string placeholderPrefix = DefaultPlaceholderPrefix;
        string placeholderSuffix = DefaultPlaceholderSuffix;

        private IMvxAndroidGlobals _androidGlobals;
        public IMvxAndroidGlobals AndroidGlobals
        {
            get
            {
                _androidGlobals = _androidGlobals ?? Core.Resolver.CurrentResolver.Resolve<MvvmCross.Platform.Droid.IMvxAndroidGlobals>();
                return _androidGlobals;
            }
        }

        /// <summary>
        /// Each registered name maps to itself, so the meta-data key equals the placeholder name;
        /// Register throws on a duplicate because Dictionary.Add does.
        /// </summary>
        Dictionary<string, string> map = new Dictionary<string, string>();

        public string ProcessProperty(string strVal)
        {
            // Example: "a${x}b" with x giving "V": the prefix is at 1, the suffix at 4, the name
            // is "x", and the result is "aVb". The next search starts at 2, after the inserted
            // value, so a value that itself contains ${ is not expanded again.
            int startIndex = strVal.IndexOf(placeholderPrefix);
            while (startIndex != -1)
            {
                int endIndex = strVal.IndexOf(placeholderSuffix, startIndex + placeholderPrefix.Length);
                if (endIndex != -1)
                {
                    int valueStart = startIndex + placeholderPrefix.Length;
                    string placeholder = strVal.Substring(valueStart, endIndex - valueStart);
                    string propVal = ResolvePlaceholder(placeholder, null);
                    if (propVal != null)
                    {
                        strVal = strVal.Substring(0, startIndex) + propVal + strVal.Substring(endIndex + 1);
                        startIndex = strVal.IndexOf(placeholderPrefix, startIndex + propVal.Length);
                    }
                    else {
                        // Proceed with unprocessed value.
                        startIndex = strVal.IndexOf(placeholderPrefix, endIndex + 1);
                    }
                }
                else
                {
                    // A prefix with no closing suffix ends the scan and leaves the rest unchanged.
                    startIndex = -1;
                }
            }
            return strVal;
        }

        public void Register(string bundleid)
        {
            map.Add(bundleid, bundleid);
        }

        private string ResolvePlaceholder(string placeholder, object properties)
        {
            string val = null;
            // An unregistered name throws KeyNotFoundException here rather than returning null;
            // null comes back only when the meta-data has no string under that key.
            val = map[placeholder];
            ApplicationInfo appInfo;
            appInfo = AndroidGlobals.ApplicationContext.PackageManager.GetApplicationInfo(AndroidGlobals.ApplicationContext.PackageName, PackageInfoFlags.MetaData);
            string propertyValue = appInfo.MetaData.GetString(val);
            return propertyValue;
        }

        
    }
}
