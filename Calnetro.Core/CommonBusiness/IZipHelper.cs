/*
 * Declares password-based zip extraction, which deletes the source by default, and directory
 * deletion, which is non-recursive by default.
 */
namespace Calnetro.Core.CommonBusiness
{
    public interface IZipHelper
    {
        void ExtractZipFile(string archiveFilenameIn, string password, string outFolder, bool deleteSource = true);
        void DeleteDirectory(string path, bool recursive = false);
    }
}
