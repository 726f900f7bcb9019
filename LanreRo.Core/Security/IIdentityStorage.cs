/*
 * Untyped get and set slot for holding an identity object.
 */
namespace LanreRo.Core.Security
{
    public interface IIdentityStorage
    {
        object Get();
        void Set(object idenetity);
    }
}
