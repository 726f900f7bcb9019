using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Calnetro.Core.Configuration;
using Newtonsoft.Json;

namespace Calnetro.Core.Network
{
    /// <summary>
    /// Sends the parameter as the body (JSON, or its text for ContentType.text) to ServerUrl plus
    /// the service name, e.g. "http://127.0.0.1:5000/api/" + "User.Login", and deserializes a
    /// successful JSON answer. ServerUrl comes from the configuration (objects element
    /// Calnetro.Core.Network.JsonClient, property ServerUrl). A status other than success is
    /// returned in the Result, not thrown; an unreachable server throws WebException ConnectFailure.
    /// </summary>
    public class JsonClient : IJsonClient
    {
        private static readonly HttpClient Http = new HttpClient();

        public JsonClient(IConfigurator configurator)
        {
            configurator.Configure(this);
        }

        public string ServerUrl { get; set; }

        public object Request(object param, string serviceType, Method met, ContentType type)
        {
            return Send<object>(param, serviceType, met, type).GetAwaiter().GetResult().Data;
        }

        public void RequestAsync(object param, string serviceType, Method met, ContentType type, Action<Result<object>> complete)
        {
            Callback(Send<object>(param, serviceType, met, type), complete);
        }

        public T Request<T>(object param, string serviceType, Method met, ContentType type)
        {
            return Send<T>(param, serviceType, met, type).GetAwaiter().GetResult().Data;
        }

        public void RequestAsync<T>(object param, string serviceType, Method met, ContentType type, Action<Result<T>> complete) where T : new()
        {
            Callback(Send<T>(param, serviceType, met, type), complete);
        }

        public Task<Result<T>> RequestAsync<T>(object param, string serviceType, Method met, ContentType type = ContentType.json) where T : new()
        {
            return Send<T>(param, serviceType, met, type);
        }

        /// <summary>
        /// Tries up to three times while the server cannot be reached.
        /// </summary>
        public async Task<Result<T>> RequestAsyncWithRetry<T>(object param, string serviceType, Method met, ContentType type) where T : new()
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return await Send<T>(param, serviceType, met, type);
                }
                catch (WebException) when (attempt < 3)
                {
                }
            }
        }

        private async Task<Result<T>> Send<T>(object param, string serviceType, Method met, ContentType type)
        {
            var request = new HttpRequestMessage(met == Method.POST ? HttpMethod.Post : HttpMethod.Get, ServerUrl.TrimEnd('/') + "/" + serviceType);
            if (met == Method.POST)
            {
                request.Content = type == ContentType.json
                    ? new StringContent(JsonConvert.SerializeObject(param), Encoding.UTF8, "application/json")
                    : new StringContent(Convert.ToString(param), Encoding.UTF8, "text/plain");
            }
            try
            {
                using (var response = await Http.SendAsync(request))
                {
                    var result = new Result<T> { HttpStatusCode = (int)response.StatusCode, TextData = await response.Content.ReadAsStringAsync() };
                    if (response.IsSuccessStatusCode)
                    {
                        result.Data = JsonConvert.DeserializeObject<T>(result.TextData);
                    }
                    return result;
                }
            }
            catch (HttpRequestException e)
            {
                throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null);
            }
        }

        /// <summary>
        /// The callback forms report a failure as a Result with status 0 and the error text.
        /// </summary>
        private static void Callback<T>(Task<Result<T>> task, Action<Result<T>> complete)
        {
            task.ContinueWith(t => complete(t.IsFaulted ? new Result<T> { TextData = t.Exception.GetBaseException().Message } : t.Result));
        }
    }
}
