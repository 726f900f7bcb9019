/*
 * Declares compressing bytes, and decompressing a stream to a string or to bytes, either
 * synchronously or asynchronously.
 */
using System.IO;
using System.Threading.Tasks;

namespace Calnetro.Core.Network
{
    public interface IGZipStream
    {
        byte[] CompressBytes(byte[] buff);
        string Decompress(Stream binaryStream);
        Task<string> DecompressAsync(Stream binaryStream);
        byte[] DecompressBytes(Stream binaryStream);
        Task<byte[]> DecompressBytesAsync(Stream binaryStream);
    }
}
