/*
 * Declares a client with a settable ServerUrl that sends a parameter object to a service type
 * using a Method and ContentType, and returns untyped or typed results synchronously, through
 * Result callbacks, or as a Task of Result.
 */
using System;
using System.Threading.Tasks;

namespace Calnetro.Core.Network
{
    public interface IJsonClient
    {
        string ServerUrl { get; set; }

        object Request(object param, string serviceType, Method met , ContentType type);

        void RequestAsync(object param, string serviceType, Method met, ContentType type,
            Action<Result<object>> complete);

        T Request<T>(object param, string serviceType, Method met, ContentType type);

        void RequestAsync<T>(object param, string serviceType, Method met, ContentType type, Action<Result<T>> complete)
            where T : new();

        /// <summary>
        /// Only this typed Task form defaults the content type to json.
        /// </summary>
        Task<Result<T>> RequestAsync<T>(object param, string serviceType, Method met, ContentType type = ContentType.json) where T : new();

        Task<Result<T>> RequestAsyncWithRetry<T>(object param, string serviceType, Method met, ContentType type) where T : new();
    }
}
