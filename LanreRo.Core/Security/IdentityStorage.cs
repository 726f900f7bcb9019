/*
 * Declares an empty IdentityStorage class with no members or behavior.
 */
namespace LanreRo.Core.Security
{
    public class IdentityStorage
    {
    }
}
