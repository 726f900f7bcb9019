/*
 * Gzip helpers: CompressBytes builds a gzip byte array in memory, and the Decompress methods read
 * a gzip stream fully into text or bytes, each with an async form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Calnetro.Core.Network;

namespace Calnetro.Core.Droid.Network
{
    public class GZipStream : IGZipStream
    {
        public byte[] CompressBytes(byte[] buff)
        {
            using (MemoryStream inMs = new MemoryStream())
            {
                // leaveOpen is true so that inMs survives the disposal of the compressor. That
                // disposal writes the final gzip block, so ToArray must run only after this using
                // block closes.
                using (System.IO.Compression.GZipStream compressionStream = new System.IO.Compression.GZipStream(inMs, CompressionMode.Compress, true))
                {
                    compressionStream.Write(buff, 0, buff.Length);
                }
                inMs.Position = 0;
                // ToArray copies the whole buffer regardless of Position.
                return inMs.ToArray();
            }
        }

        public string Decompress(Stream binaryStream)
        {
            // leaveOpen defaults to false, so disposing gzip also disposes the caller's
            // binaryStream; each Decompress method closes the stream it is given.
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(
                binaryStream,
                CompressionMode.Decompress))
            {
                // StreamReader decodes as UTF-8 unless a byte order mark names another encoding.
                using (StreamReader reader = new StreamReader(gzip))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public async Task<string> DecompressAsync(Stream binaryStream)
        {
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(
                binaryStream,
                CompressionMode.Decompress))
            {
                using (StreamReader reader = new StreamReader(gzip))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }

        public byte[] DecompressBytes(Stream binaryStream)
        {
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(
                binaryStream,
                CompressionMode.Decompress))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The whole decompressed payload is held in memory before it is returned.
                    gzip.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        public async Task<byte[]> DecompressBytesAsync(Stream binaryStream)
        {
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(
                binaryStream,
                CompressionMode.Decompress))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    await gzip.CopyToAsync(ms);
                    return ms.ToArray();
                }
            }
        }

    }
}
