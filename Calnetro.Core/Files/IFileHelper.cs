/*
 * Declares resolving a full path and returning the root folder path.
 */
namespace Calnetro.Core.Files
{
  public interface IFileHelper
  {
    string FullPath(string path);

    string GetFolderRootPath();
  }
}
