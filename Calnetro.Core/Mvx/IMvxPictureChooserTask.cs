/*
 * Declares picking a library picture or taking a new one, bounded by pixel size and quality,
 * either through stream and cancel callbacks or as a Task of Stream.
 */
using System;
using System.Threading.Tasks;
using System.IO;

namespace Calnetro.Core.Mvx
{
  public interface IMvxPictureChooserTask
  {
    void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable,
      Action assumeCancelled);

    void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable,
      Action assumeCancelled);

    Task<Stream> ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality);

    Task<Stream> TakePicture(int maxPixelDimension, int percentQuality);

    void ContinueFileOpenPicker(object args);
  }

}
