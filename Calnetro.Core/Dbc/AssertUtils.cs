/*
 * Guard checks that throw when a precondition is broken.
 */
using System;

namespace Calnetro.Dbc
{
    /// <summary>
    /// Design-by-contract checks.
    /// </summary>
    public static class AssertUtils
    {
        public static void ArgumentNotNull(object argument, string name)
        {
            if (argument == null)
            {
                // name becomes the exception's ParamName, so callers pass the parameter's name.
                throw new ArgumentNullException(name);
            }
        }
    }
}
