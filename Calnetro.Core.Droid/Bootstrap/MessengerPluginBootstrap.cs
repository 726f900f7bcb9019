/*
 * Bootstrap action that has MvvmCross load the Messenger plugin during setup.
 */
using MvvmCross.Platform.Plugins;

namespace Calnetro.Core.Droid.Bootstrap
{
    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }
}
