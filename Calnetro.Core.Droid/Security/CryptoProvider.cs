/*
 * Hashes text with SHA-512 over its UTF-8 bytes and returns the hash as lowercase hex.
 */
using System.Text;
using System.Security.Cryptography;
using Calnetro.Core.Security;


namespace Calnetro.Core.Droid.Security
{
    public class CryptoProvider : ICryptoProvider
    {
        public string ComputeHash(string  data)
        {
            using (var mySHA512 = new SHA512Managed())
            {
                var hash = mySHA512.ComputeHash(Encoding.UTF8.GetBytes(data));
                var sb = new StringBuilder(hash.Length*2);
                foreach (var b in hash)
                {
                    // Each byte becomes two lowercase hex digits, for example 10 becomes "0a", so
                    // the 64-byte hash yields 128 characters.
                    sb.AppendFormat("{0:x2}", b);
                }
                return sb.ToString();
            }
        }
    }
}
