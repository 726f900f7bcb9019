using System;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using LanreRo.Droid.Views.Common;
using LanreRo.Core.ViewModels.Report;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using Android.Content;
using MvvmCross.Platform.WeakSubscription;
using System.ComponentModel;
using LanreRo.Core.Services.Interfaces;
using LanreRo.Core.Dao;
using Calnetro.Core.Core;
using Android.Support.V4.View;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid;
using Android.Icu.Text;

using Android.Runtime;
using System.Runtime;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using LanreRo.Core.ViewModels.Common;


namespace LanreRo.Droid.Views.Report
{
    [Activity(Label = "")]
    public class ReportUserView : BaseActivity<ReportUserViewModel>
    {
        LinearLayout _llSelectTemplate;
        LinearLayout _llSelectUser;
        private Android.Support.V7.Widget.Toolbar toolbar;
        MvxSpinner _spSelectedTemplate;
        private MvvmCross.Platform.WeakSubscription.MvxNotifyPropertyChangedEventSubscription _token;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.reportuser_view);

            SetUpToolbar();

            _spSelectedTemplate = FindViewById<MvxSpinner>(Resource.Id.spSelectTemplate);
            _llSelectTemplate = FindViewById<LinearLayout>(Resource.Id.llSelectTemplate);
            _llSelectUser = FindViewById<LinearLayout>(Resource.Id.llSelectUser);
            // The user picker stays hidden until a template of type Report is selected.
            _llSelectUser.Visibility = ViewStates.Gone;
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void SetUpToolbar()
        {

            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);

            FindViewById<TextView>(Resource.Id.toolbarTitle).Text = ViewModel.TextSource.GetText("pgru_title");

        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Shows the user picker only for Report templates (the ones that need a user), and hides it
            // again when the selection moves to any other template or to the empty row.
            if(e.PropertyName == "SelectedTemplate")
            {
                if(ViewModel.SelectedTemplate.Template?.Type == TemplateType.Report)
                {
                    _llSelectUser.Visibility = ViewStates.Visible;
                }
                else
                {
                    _llSelectUser.Visibility = ViewStates.Gone;
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // isFirstResume comes from the base activity. Users are reloaded only when that flag is
            // set, and the flag is cleared afterwards so the reload happens once per flag.
            if (isFirstResume)
            {
                ViewModel.LoadUsersCommand.Execute(null);
                isFirstResume = false;
            }
        }
    }
}
