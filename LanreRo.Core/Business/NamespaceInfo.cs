namespace LanreRo.Core.Business
{
    /// <summary>
    /// Callers import this namespace; nothing in it is used yet.
    /// </summary>
    public static partial class NamespaceInfo
    {
    }
}
