/*
 * Declares read-only strings for the namespace, the resource file and folders, and the
 * configuration location.
 */
namespace Calnetro.Core
{
    public interface IAppConstants
    {
        string GeneralNamespace { get; }
        string RootFolderForResources { get; }
        string ResourceFileName { get; }
        string ConfigLocation { get; }
        string ResourcesFolder { get; }
    }
}
