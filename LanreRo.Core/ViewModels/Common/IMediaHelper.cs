/*
 * Reads and saves media bytes by file name within a folder; removal takes only the file name.
 */
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Core.ViewModels.Common
{
    public interface IMediaHelper
    {
        byte[] Get(string fileName, string folderName);
        bool Save(string fileName, byte[] fileData, string folderName);
        bool Remove(string fileName);
    }
}
