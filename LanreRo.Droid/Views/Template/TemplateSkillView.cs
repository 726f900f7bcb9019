/*
 * An activity bound to TemplateSkillViewModel that runs the base activity's creation, then shows
 * the template_skill_view layout as its content.
 */
using Android.App;
using Android.OS;
using LanreRo.Core.ViewModels.Template;
using LanreRo.Droid.Views.Common;

namespace LanreRo.Droid.Views.Template
{
    [Activity(Label = "")]
    public class TemplateSkillView : BaseActivity<TemplateSkillViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.template_skill_view);
        }
    }
}
