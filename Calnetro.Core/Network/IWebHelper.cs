/*
 * Declares downloading the bytes at a given url.
 */
namespace Calnetro.Core.Network
{
    public interface IWebHelper
    {
        byte[] DownloadBytes(string url);
    }
}
