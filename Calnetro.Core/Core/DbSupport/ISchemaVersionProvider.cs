/*
 * Declares getting and setting the schema version, storage size queries, and app and bundle
 * version strings.
 */
namespace Calnetro.Core.Core.DbSupport
{
    public interface ISchemaVersionProvider
    {
        int GetVersion();
        bool SetVersion(int version);
        long GetDbSize();
        long GetFolderSize();
        long GetFreeSize();
        string GetAppVersion();

        string GetBundleVersion();
    }
}
