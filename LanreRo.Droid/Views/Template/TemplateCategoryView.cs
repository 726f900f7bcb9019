/*
 * Shows the template category layout and loads templates on the first resume only, not in
 * OnCreate.
 */
using Android.App;
using Android.OS;
using LanreRo.Core.ViewModels.Template;
using LanreRo.Droid.Views.Common;

namespace LanreRo.Droid.Views.Template
{
    [Activity(Label = "")]
    public class TemplateCategoryView : BaseActivity<TemplateCategoryViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.template_category_view);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The flag keeps later resumes, such as returning from another screen, from loading
            // again.
            if (isFirstResume)
            {
                ViewModel.LoadTemplateCommand.Execute(null);
                isFirstResume = false;
            }
        }
    }
}
