/*
 * Hooks the MvvmCross location plugin's loader into plugin bootstrapping through an empty
 * subclass.
 */
using MvvmCross.Platform.Plugins;

namespace Calnetro.Droid.Bootstrap
{
    public class LocationPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Location.PluginLoader>
    {
    }
}
