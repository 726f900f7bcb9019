/*
 * Reads, writes and deletes byte files through the file store resolved on each access. Get and
 * Save join the folder and file name into one path, while Remove uses its argument unchanged as
 * the path.
 */
using static Calnetro.Core.Core.Resolver;

using Calnetro.Core.Messages;
using MvvmCross.Plugins.File;

namespace LanreRo.Core.ViewModels.Common
{
    /// <summary>
    /// Media bytes in the app's file store, by folder and file name; Remove takes the file's path.
    /// </summary>
    public class MediaHelper : IMediaHelper
    {
        private IMvxFileStore FileStore => CurrentResolver.Resolve<IMvxFileStore>();

        public byte[] Get(string fileName, string folderName)
        {
            byte[] data;
            // A missing or unreadable file gives null instead of throwing.
            return FileStore.TryReadBinaryFile(FileStore.PathCombine(folderName, fileName), out data) ? data : null;
        }

        public bool Save(string fileName, byte[] fileData, string folderName)
        {
            // Creating the folder first lets the first write into a new folder succeed. The method
            // reports true whenever WriteFile returns.
            FileStore.EnsureFolderExists(folderName);
            FileStore.WriteFile(FileStore.PathCombine(folderName, fileName), fileData);
            return true;
        }

        public bool Remove(string fileName)
        {
            if (!FileStore.Exists(fileName))
            {
                return false;
            }
            FileStore.DeleteFile(fileName);
            return true;
        }
    }
}
