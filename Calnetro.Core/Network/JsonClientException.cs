using System;

namespace Calnetro.Core.Network
{
    /// <summary>
    /// A JSON call answered with a status other than OK; the message is the response body.
    /// </summary>
    public class JsonClientException : Exception
    {
        public JsonClientException(string text, int httpStatusCode) : base(text)
        {
            HttpStatusCode = httpStatusCode;
        }

        public int HttpStatusCode { get; private set; }
    }
}
