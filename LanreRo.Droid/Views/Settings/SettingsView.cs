using Android.App;
using Android.OS;
using Android.Widget;
using LanreRo.Core.ViewModels.Settings;
using LanreRo.Droid.Views.Common;

namespace LanreRo.Droid.Views.Settings
{
    /// <summary>
    /// Last sync, online/offline switch and the settings commands; texts and buttons are bound in the layout.
    /// </summary>
    [Activity(Label = "Settings")]
    public class SettingsView : BaseActivity<SettingsViewModel>
    {
        Switch _onlineSwitch;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.settings);
            _onlineSwitch = FindViewById<Switch>(Resource.Id.swOnline);
            // Click, not CheckedChange: only the user's tap switches; the view model sets IsOnline back itself.
            _onlineSwitch.Click += (sender, e) => ViewModel.DoSwitchOnlineStatusCommand();
        }

        public override void OnBackPressed()
        {
            ViewModel.BackCommand.Execute(null);
        }
    }
}
