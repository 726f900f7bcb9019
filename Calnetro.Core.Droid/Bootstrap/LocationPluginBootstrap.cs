/*
 * Bootstrap action that has MvvmCross load the Location plugin during setup.
 */
using MvvmCross.Platform.Plugins;

namespace Calnetro.Core.Droid.Bootstrap
{
    public class LocationPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Location.PluginLoader>
    {
    }
}
