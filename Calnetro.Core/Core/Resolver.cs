namespace Calnetro.Core.Core
{
    /// <summary>
    /// Global service locator, set once at startup before anything is resolved.
    /// </summary>
    public static class Resolver
    {
        public static IDependencyResolver CurrentResolver { get; set; }
    }
}
