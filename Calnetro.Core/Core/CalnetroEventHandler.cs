namespace Calnetro.Core.Core
{
    /// <summary>
    /// Holds the event tracker that the app sets at startup.
    /// </summary>
    public static class CalnetroEventHandler
    {
        public static ICalnetroEventHandler CurrentHandler { get; set; }
    }
}
