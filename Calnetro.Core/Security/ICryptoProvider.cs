/*
 * Declares computing a hash string from an input string.
 */
namespace Calnetro.Core.Security
{
    public interface ICryptoProvider
    {
        string ComputeHash(string input);
    }
}
