namespace Calnetro.Core.Cache.Contract.Dto
{
    /// <summary>
    /// Synchronization status.
    /// </summary>
    public enum SynchronizationStatus
    {
        /// <summary>
        /// Synchronized.
        /// </summary>
        Synchronized,
        /// <summary>
        /// Not synchronized.
        /// </summary>
        NotSynchronized
    }
}
