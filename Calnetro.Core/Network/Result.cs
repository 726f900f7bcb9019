namespace Calnetro.Core.Network
{
    /// <summary>
    /// Outcome of one JSON call: HTTP status, raw body and the body deserialized.
    /// </summary>
    public class Result<T>
    {
        public int HttpStatusCode { get; set; }

        public string TextData { get; set; }

        public T Data { get; set; }
    }
}
