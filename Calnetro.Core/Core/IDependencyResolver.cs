namespace Calnetro.Core.Core
{
    /// <summary>
    /// Service lookup behind Resolver.CurrentResolver.
    /// </summary>
    public interface IDependencyResolver
    {
        T Resolve<T>() where T : class;
    }
}
