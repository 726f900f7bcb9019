namespace Calnetro.Core.Network
{
    /// <summary>
    /// HTTP status codes as Result.HttpStatusCode holds them.
    /// </summary>
    public static class ActionResultCode
    {
        public const int OK = 200;
    }
}
