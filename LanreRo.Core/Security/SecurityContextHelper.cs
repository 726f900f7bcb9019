/*
 * Exposes one static ISecurityPrincipalContex. It is resolved from the current resolver on first
 * access and then served from a static field.
 */
using Calnetro.Core.Core;

namespace LanreRo.Core.Security
{
    public class SecurityContextHelper
    {
        private static ISecurityPrincipalContex _ctx;
        public static ISecurityPrincipalContex Context
        {
            get
            {
                if (_ctx == null)
                {
                    _ctx = Resolver.CurrentResolver.Resolve<ISecurityPrincipalContex>();
                }
                return _ctx;
            }
        }
    }
}
