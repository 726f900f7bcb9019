/*
 * Declares an empty Identity class with no members or behavior.
 */
namespace LanreRo.Core.Security
{
    public class Identity
    {
    }
}
