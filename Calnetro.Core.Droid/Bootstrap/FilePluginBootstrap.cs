/*
 * Bootstrap action that has MvvmCross load the File plugin during setup.
 */
using MvvmCross.Platform.Plugins;

namespace Calnetro.Core.Droid.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
