using MvvmCross.Platform.Plugins;

namespace Calnetro.Core.Droid.Bootstrap
{
    /// <summary>
    /// Empty body: the base class loads the MvvmCross ResourceLoader plugin.
    /// </summary>
    public class ResourceLoaderPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.ResourceLoader.PluginLoader>
    {
    }
}
