namespace LanreRo.Core.Load.Contract.Dto
{
    /// <summary>
    /// Callers import this namespace; nothing in it is used yet.
    /// </summary>
    public static partial class NamespaceInfo
    {
    }
}
