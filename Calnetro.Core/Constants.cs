/*
 * Exposes the app constants through a static property that asks the current resolver on every
 * access and keeps no cached copy.
 */
using static Calnetro.Core.Core.Resolver;

namespace Calnetro.Core
{
    public static class Constants
    {
        public static IAppConstants Instance
        {
            get
            {
                return CurrentResolver.Resolve<IAppConstants>();
            }
        }
    }
}
