namespace LanreRo.Core.Utility
{
    /// <summary>
    /// Callers import this namespace; nothing in it is used yet.
    /// </summary>
    public static partial class NamespaceInfo
    {
    }
}
