/*
 * Declares setting up bindings and configuring an arbitrary object.
 */
namespace Calnetro.Core.Configuration
{
    public interface IConfigurator
    {
        void ConfigureBindings();

        void Configure(object obj);
    }
}
