/*
 * Reads, saves and removes raw image bytes keyed by a Guid; save and remove report success as a
 * bool.
 */
using System;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Core.ViewModels.Common
{
    public interface IImageHelper
    {
        byte[] GetImageData(Guid id);
        bool SaveImageData(Guid id, byte[] fileData);
        bool RemoveImageData(Guid id);
    }
}
