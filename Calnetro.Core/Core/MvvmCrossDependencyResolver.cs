namespace Calnetro.Core.Core
{
    /// <summary>
    /// Resolves from the MvvmCross IoC container.
    /// </summary>
    public class MvvmCrossDependencyResolver : IDependencyResolver
    {
        public T Resolve<T>() where T : class
        {
            return MvvmCross.Platform.Mvx.Resolve<T>();
        }
    }
}
