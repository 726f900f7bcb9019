/*
 * Draws the levels in OnCreate and again each time the view model raises PropertyChanged for
 * "Skill", removing the old views first. The subscription is weak, and its token is kept in a
 * field so the subscription stays active while the activity exists.
 */
using System.ComponentModel;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using LanreRo.Core.ViewModels.Template;
using LanreRo.Droid.Views.Common;
using MvvmCross.Platform.WeakSubscription;

namespace LanreRo.Droid.Views.Template
{
    /// <summary>
    /// Shows the skill's levels, built again whenever Next or Previous changes the skill.
    /// </summary>
    [Activity(Label = "")]
    public class TemplateSkillLevelView : BaseActivity<TemplateSkillLevelViewModel>
    {
        LinearLayout _llSkill;
        /// <summary>
        /// Holding the token keeps the weak subscription alive; without a reference, Skill changes
        /// could stop redrawing the levels.
        /// </summary>
        private MvxNotifyPropertyChangedEventSubscription _token;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.template_skillLevel_view);
            _llSkill = FindViewById<LinearLayout>(Resource.Id.llSkill);
            CreateLevels();
            _token = ViewModel.WeakSubscribe(ViewModelPropertyChanged);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matched by the property name string; any other property change is ignored.
            if (e.PropertyName == "Skill")
                CreateLevels();
        }

        private void CreateLevels()
        {
            _llSkill.RemoveAllViews();
            // Levels are drawn in list order, with no sorting.
            foreach (var level in ViewModel.Skill.SkillLevels)
            {
                var ll = new LinearLayout(this) { Orientation = Orientation.Vertical };
                if (!string.IsNullOrEmpty(level.BackColor))
                    ll.SetBackgroundColor(Color.ParseColor(level.BackColor));
                ll.AddView(new TextView(this) { Text = level.Text });
                var info = new TextView(this) { Text = level.LevelInfo.Text };
                // An empty description is set to Gone, so it takes no space under the level's
                // text.
                info.Visibility = string.IsNullOrEmpty(info.Text) ? ViewStates.Gone : ViewStates.Visible;
                ll.AddView(info);
                _llSkill.AddView(ll);
            }
        }
    }
}
