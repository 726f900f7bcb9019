/*
 * Declares an empty class with no members or behaviour.
 */
using Calnetro.Dbc;
using static Calnetro.Core.Core.Resolver;

namespace Calnetro.Core.Configuration
{
    public class BaseConfiguration
    {

    }
}
