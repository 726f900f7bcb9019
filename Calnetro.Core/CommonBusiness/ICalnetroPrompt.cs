/*
 * Dialogs in two forms: callback methods whose Action gets the outcome, and Task methods that the
 * caller awaits for it.
 */
using System;
using System.Threading.Tasks;

namespace Calnetro.Core.CommonBusiness
{
    /// <summary>
    /// Alert and confirm dialogs; the platform supplies the implementation.
    /// </summary>
    public interface ICalnetroPrompt
    {
        void Alert(string message, Action onOk = null, string title = null, string okText = null);

        Task AlertAsync(string message, string title = null, string okText = null);

        void Confirm(string message, Action<bool> onConfirm, string title = null, string okText = null, string cancelText = null);

        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
    }
}
