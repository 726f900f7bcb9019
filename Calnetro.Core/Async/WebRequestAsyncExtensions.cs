using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Calnetro.Core.Async
{
    public static class WebRequestAsyncExtensions
    {
        #region WebRequestAsyncExtensions

        /// <summary>
        /// Waits for the request stream from the request object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static Task<Stream> GetRequestStreamAsync(this WebRequest request)
        {
            // Wraps the Begin/End pair. Errors raised by EndGetRequestStream, such as
            // WebException, surface when the task is awaited.
            return Task.Factory.FromAsync<Stream>(request.BeginGetRequestStream,
                                                  request.EndGetRequestStream,
                                                  null);
        }


        /// <summary>
        /// Waits for the response from a Web request and retrieves
        /// the WebResponse object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static Task<WebResponse> GetResponseAsync(this WebRequest request)
        {
            // Same pattern. An error status from the server faults the task with WebException
            // instead of returning a response.
            return Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse,
                request.EndGetResponse,
                null);
        }
        #endregion
    }
}
