/*
 * Declares Guid-keyed download tasks that report success, errors, integer progress and
 * cancellation through callbacks, cancellation by id, and a startable task.
 */
using System;
using System.Threading.Tasks;

namespace Calnetro.Core.CommonBusiness
{
    public interface IDownloadHelper
    {
        Task CreateDownloadTask(Guid id, string url, string downloadPath, Action success, Action<Exception> error, Action<int> progress, Action cancel);

        void CancelTask(Guid id);
    }

    public interface IDownloadTask
    {
        Task Start();
    }



}
