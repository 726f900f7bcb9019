/*
 * Stores, reads and deletes image bytes for each Guid id in the file store, one file per id named
 * Product_<id>.jpg under the Images folder. The three methods are synchronized on the instance and
 * use _savingId and _readingId to mark which id is being written or read. Failures go to
 * ExceptionHandler and become a null or false return instead of propagating.
 */
using System;
using System.Runtime.CompilerServices;
using Calnetro.Core.CommonBusiness;
using Calnetro.Core.Core;
using Calnetro.Core.ExceptionHandling;
using MvvmCross.Plugins.File;
using Calnetro.Core.CommonBusiness.Contract.Dto;

namespace LanreRo.Core.ViewModels.Common
{
    public class ImageHelper : IImageHelper
    {
        /// <summary>
        /// The id currently being written, or null when no save is running.
        /// </summary>
        private Guid? _savingId = null;
        private Guid? _readingId = null;

        public IMvxFileStore FileStore { get; set; }

        public ImageHelper(IMvxFileStore fileStore)
        {
            this.FileStore = fileStore;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public byte[] GetImageData(Guid id)
        {
            try
            {
                // Waits while this same id is marked as being saved.
                while (_savingId.HasValue && _savingId.Value == id) { }
                _readingId = id;

                var fileName = "Product_" + id + ".jpg";
                var filePath = FileStore.PathCombine("Images", fileName);
                // A missing file is raised here and caught below, so the caller receives null.
                if (!FileStore.Exists(filePath))
                {
                    throw new Exception("Product image does not exists for " + id);
                }
                byte[] imgData;
                FileStore.TryReadBinaryFile(filePath, out imgData);
                _readingId = null;

                return imgData;
            }
            catch (Exception ex)
            {
                // Clears the reading mark on failure, so later saves and removes of this id are
                // not held back.
                _readingId = null;
                ExceptionHandler.HandleException(ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool SaveImageData(Guid id, byte[] fileData)
        {
            try
            {
                // Null or empty data is rejected, so the method returns false without touching the
                // file.
                if (fileData == null || fileData.Length == 0)
                {
                    throw new ArgumentException("Invalid Product image data for " + id);
                }

                while (_readingId.HasValue && _readingId.Value == id) { }

                _savingId = id;
                var fileName = "Product_" + id + ".jpg";
                // Creates Images first, so WriteFile has a folder on the very first save.
                FileStore.EnsureFolderExists("Images");
                var filePath = FileStore.PathCombine("Images", fileName);
                FileStore.WriteFile(filePath, fileData);
                _savingId = null;

                return true;
            }
            catch (Exception ex)
            {
                _savingId = null;
                ExceptionHandler.HandleException(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool RemoveImageData(Guid id)
        {
            try
            {
                // Waits until the id is neither being saved nor being read.
                while ((_savingId.HasValue && _savingId.Value == id) ||
                    (_readingId.HasValue && _readingId.Value == id)) { }

                var fileName = "Product_" + id + ".jpg";
                var filePath = FileStore.PathCombine("Images", fileName);
                // Removing an absent image ends in false after the handler is called.
                if (!FileStore.Exists(filePath))
                {
                    throw new Exception("Product image does not exists for " + id);
                }
                FileStore.DeleteFile(filePath);

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
                return false;
            }
        }
    }
}
