/*
 * Bootstrap action that has MvvmCross load the Network plugin during setup.
 */
using MvvmCross.Platform.Plugins;

namespace Calnetro.Core.Droid.Bootstrap
{
    public class NetworkPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Network.PluginLoader>
    {
    }
}
