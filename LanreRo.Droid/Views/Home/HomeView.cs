/*
 * Home screen that shows report and template actions according to the user's role. OnCreate sets
 * the layout, looks up its views, installs the toolbar, and hides the add-report and template
 * sections when the ViewModel flags deny them. It then binds the three buttons to ViewModel
 * commands and records the current user in Firebase Analytics. CreateButtons and its three tile
 * builders can rebuild the same actions as code-made tiles inside _llButtonLayout. The menu and
 * the back button route to the settings and logout commands, or to a confirm-exit dialog.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using LanreRo.Core.ViewModels.Home;
using LanreRo.Droid.Views.Common;
using MvvmCross.Binding.BindingContext;
using Firebase.Analytics;
using LanreRo.Droid.Utilities;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace LanreRo.Droid.Views.Home
{
    [Activity(Label = "")]
    public class HomeView : BaseActivity<HomeViewModel>
    {
        /// <summary>
        /// These start as the layouts from home_view; CreateButtons replaces the three report and
        /// template layouts with tiles it builds itself.
        /// </summary>
        LinearLayout _addReportLayout;
        LinearLayout _viewReportLayout;
        LinearLayout _viewTemplateLayout;
        LinearLayout _llButtonLayout;
        LinearLayout _addLayoutTab;
        LinearLayout _viewLayoutTab;
        LinearLayout _viewTemplateLayoutTab;
        Toolbar _toolbar;
        TextView toolbarTitle;

        /// <summary>
        /// These buttons are assigned only inside the Create*Button methods.
        /// </summary>
        Button _addReportButton, _viewTemplateButton, _viewReportButton;
        Button _btnAddReport;
        ImageView _ivAddReport;
        ImageView _ivViewReport;
        ImageView _ivViewTemplate;

        private FirebaseAnalytics _firebaseAnalytics;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.home_view);
            // This must follow SetContentView; before it, FindViewById finds no views.
            GetReferences();
            SetSupportActionBar(_toolbar);
            toolbarTitle.Text = ViewModel.TextSource.GetText("pgh_title");
            _toolbar.InflateMenu(Resource.Menu.menu_main);

            // The view-report section is never hidden; only add-report and template depend on the
            // user's role flags.
            if (!ViewModel.IsCreateReportInRole)
            {
                _addReportLayout.Visibility = ViewStates.Gone;
            }
            if (!ViewModel.CanViewTemplate)
            {
                _viewTemplateLayout.Visibility = ViewStates.Gone;
            }

            IntializeBindings();

            // Firebase
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            // Reads CurrentUser.Id and Username, so CurrentUser must be set before this screen is
            // created.
            _firebaseAnalytics.SetUserId(ViewModel.CurrentUser.Id.ToString());
            _firebaseAnalytics.SetUserProperty("user_name", ViewModel.CurrentUser.Username);
        }



        private void GetReferences()
        {
            _addReportLayout = FindViewById<LinearLayout>(Resource.Id.signin_main_layout3);
            _viewReportLayout = FindViewById<LinearLayout>(Resource.Id.signin_main_layout4);
            _viewTemplateLayout = FindViewById<LinearLayout>(Resource.Id.signin_main_layout5);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _llButtonLayout = FindViewById<LinearLayout>(Resource.Id.llButtonLayout);
            _ivAddReport = FindViewById<ImageView>(Resource.Id.ivNewReport);
            _ivViewReport = FindViewById<ImageView>(Resource.Id.ivReportList);
            _ivViewTemplate = FindViewById<ImageView>(Resource.Id.ivViewTemplate);
        }

        /// <summary>
        /// Clears the container and lays tiles out in horizontal rows of at most two. With both
        /// flags true, row one holds add-report and template (ChildCount 2), so view-report starts
        /// row two alone. With one flag true, view-report joins that tile in row one. With neither
        /// flag true, view-report sits alone in row one.
        /// </summary>
        private void CreateButtons()
        {
            _llButtonLayout.RemoveAllViews();
            // Reassigning the fields points them at the new tiles, so later uses of these fields
            // act on the tiles rather than on the inflated layout.
            _addReportLayout = CreateAddReportButton();
            _viewTemplateLayout = CreateViewTemplateButton();
            _viewReportLayout = CreateViewReportButton();

             
            LinearLayout rowLayout = new LinearLayout(this);
            LinearLayout.LayoutParams rowLayout_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            rowLayout.Orientation = Orientation.Horizontal;
            rowLayout.LayoutParameters = rowLayout_params;
            _llButtonLayout.AddView(rowLayout);

            if (ViewModel.IsCreateReportInRole)
            {
                rowLayout.AddView(_addReportLayout);
            }
            if (ViewModel.CanViewTemplate)
            {
                rowLayout.AddView(_viewTemplateLayout);
            }
            // A second row is created only when the first row is full. Without this check, a third
            // tile would squeeze into the first row.
            if(rowLayout.ChildCount>=2)
            { 
                rowLayout = new LinearLayout(this);
                LinearLayout.LayoutParams rowLayout_params_r2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                rowLayout.Orientation = Orientation.Horizontal;
                rowLayout.LayoutParameters = rowLayout_params_r2;
                _llButtonLayout.AddView(rowLayout);
            }
            rowLayout.AddView(_viewReportLayout);
        }

        /// <summary>
        /// Builds a vertical tile containing a 200 by 200 pixel button with a centred label below
        /// it. Weight 1 makes tiles in the same row share its width equally. The label is 22 on
        /// tablets and 18 elsewhere.
        /// </summary>
        private LinearLayout CreateAddReportButton()
        {
            LinearLayout layout = new LinearLayout(this);
            LinearLayout.LayoutParams layout_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layout_params.Weight = 1;
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = layout_params;
            layout.SetGravity(GravityFlags.Center);

            // LayoutParams sizes are raw pixels, so the button's physical size changes with screen
            // density.
            LinearLayout.LayoutParams button_params = new LinearLayout.LayoutParams(200, 200);
            _addReportButton = new Button(this);
            _addReportButton.SetBackgroundResource(Resource.Drawable.reports);
            _addReportButton.Gravity = GravityFlags.Center;
            _addReportButton.LayoutParameters = button_params;
            layout.AddView(_addReportButton);

            LinearLayout.LayoutParams text_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            TextView textView = new TextView(this);
            textView.LayoutParameters = text_params;
            textView.Text = ViewModel.TextSource.GetText("msgNewReport");
            textView.Gravity = GravityFlags.Center;
            textView.TextSize = Helper.IsTabletDevice() ? 22 : 18;
            textView.SetTextColor(Resources.GetColor(Resource.Color.black));
            layout.AddView(textView);
            return layout;
        }
        /// <summary>
        /// Builds the same tile shape as CreateAddReportButton, with the template drawable and the
        /// msgViewTemplate label, and stores the button in _viewTemplateButton.
        /// </summary>
        private LinearLayout CreateViewTemplateButton()
        {
            LinearLayout layout = new LinearLayout(this);
            LinearLayout.LayoutParams layout_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layout_params.Weight = 1;
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = layout_params;
            layout.SetGravity(GravityFlags.Center);

            LinearLayout.LayoutParams button_params = new LinearLayout.LayoutParams(200, 200);
            _viewTemplateButton = new Button(this);
            _viewTemplateButton.SetBackgroundResource(Resource.Drawable.template);
            _viewTemplateButton.Gravity = GravityFlags.Center;
            _viewTemplateButton.LayoutParameters = button_params;
            layout.AddView(_viewTemplateButton);

            LinearLayout.LayoutParams text_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            TextView textView = new TextView(this);
            textView.LayoutParameters = text_params;
            textView.Text = ViewModel.TextSource.GetText("msgViewTemplate");
            textView.Gravity = GravityFlags.Center;
            textView.TextSize = Helper.IsTabletDevice() ? 22 : 18;
            textView.SetTextColor(Resources.GetColor(Resource.Color.black));
            layout.AddView(textView);
            return layout;
        }

        /// <summary>
        /// Builds the same tile shape with the msgViewReport label and stores the button in
        /// _viewReportButton for the report-list binding.
        /// </summary>
        private LinearLayout CreateViewReportButton()
        {
            LinearLayout layout = new LinearLayout(this);
            LinearLayout.LayoutParams layout_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layout_params.Weight = 1;
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = layout_params;
            layout.SetGravity(GravityFlags.Center);

            LinearLayout.LayoutParams button_params = new LinearLayout.LayoutParams(200, 200);
            _viewReportButton = new Button(this);
            _viewReportButton.SetBackgroundResource(Resource.Drawable.template);
            _viewReportButton.Gravity = GravityFlags.Center;
            _viewReportButton.LayoutParameters = button_params;
            layout.AddView(_viewReportButton);

            LinearLayout.LayoutParams text_params = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            TextView textView = new TextView(this);
            textView.LayoutParameters = text_params;
            textView.Text = ViewModel.TextSource.GetText("msgViewReport");
            textView.Gravity = GravityFlags.Center;
            textView.TextSize = Helper.IsTabletDevice() ? 22 : 18;
            textView.SetTextColor(Resources.GetColor(Resource.Color.black));
            layout.AddView(textView);
            return layout;
        }

        private void IntializeBindings()
        {
            // Each button click is bound to a ViewModel command. Bindings take effect only after
            // Apply.
            var bindingSet = this.CreateBindingSet<HomeView, HomeViewModel>();
            bindingSet.Bind(_addReportButton).To(vm => vm.NewReportCommand);
            bindingSet.Bind(_viewTemplateButton).To(vm => vm.ViewTemplateCommand);
            bindingSet.Bind(_viewReportButton).To(vm => vm.ReportListCommand);

            bindingSet.Apply();
        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_main, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Settings and logout run their commands. Any other item id falls through, and base
            // always supplies the return value.
            switch (item.ItemId)
            {
                case Resource.Id.mnu_settings:
                    ViewModel.SettingsCommand.Execute(null);
                    break;
                case Resource.Id.mnu_logout:
                    ViewModel.LogoutCommand.Execute(null);
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Replaces the default back behaviour: base is not called, so back never leaves this
        /// screen without confirmation.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetTitle(ViewModel.TextSource.GetText("msgConfirm"));
            dialog.SetMessage(ViewModel.TextSource.GetText("msgSureExit"));
            dialog.SetPositiveButton(ViewModel.TextSource.GetText("msgYes"), (sender, args) =>
            {
                // FinishAffinity closes this activity and every activity below it in the same
                // task. A confirmed exit therefore leaves no earlier screen behind.
                this.FinishAffinity();
            });
            // No closes the dialog and takes no other action.
            dialog.SetNegativeButton(ViewModel.TextSource.GetText("msgNo"), (sender, args) =>
            {
            });
            dialog.Create().Show();
        }
    }
}
