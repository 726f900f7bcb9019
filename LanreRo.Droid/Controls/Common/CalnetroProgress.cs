using Android.App;
using Android.Widget;
using Calnetro.Core.Messages;
using LanreRo.Droid.Utilities;
using MvvmCross.Plugins.Messenger;

namespace LanreRo.Droid.Controls.Common
{
	/// <summary>
	/// Shows what is published as BackgroundActivityMessage: a busy dialog with its text while the work is active,
	/// results (error, success, warning...) as a toast.
	/// </summary>
	public class CalnetroProgress
	{
		readonly MvxSubscriptionToken _token;
		Dialog _dialog;

		public CalnetroProgress(IMvxMessenger messenger)
		{
			_token = messenger.Subscribe<BackgroundActivityMessage>(m => Helper.CurrentActivity?.RunOnUiThread(() => Show(m)));
		}

		void Show(BackgroundActivityMessage message)
		{
			_dialog?.Dismiss();
			_dialog = null;
			if (!message.IsActive)
				return;
			var activity = Helper.CurrentActivity;
			if (message.MessageType == MessageType.Normal || message.MessageType == MessageType.Progress || message.MessageType == MessageType.Fetching)
			{
				_dialog = new Dialog(activity);
				_dialog.SetCancelable(false);
				_dialog.SetContentView(new TextView(activity) { Text = message.Message });
				_dialog.Show();
			}
			else
				Toast.MakeText(activity, message.Message, ToastLength.Long).Show();
		}
	}
}
