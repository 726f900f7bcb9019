/*
 * Recycler row holder that shows a report field through a GpsTagControl placed in the row's
 * ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
    public class GpsTagViewHolder : BaseViewHolder<ReportFieldDto>
    {
        private GpsTagControl _control;

        private LinearLayout _llPlaceholder;

        public GpsTagViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
        }

        public override void ConfigureViewHolder(ReportFieldDto field)
        {
            // The first bind creates and adds the control; each later bind, as the holder is
            // recycled for another field, only calls Update, so the placeholder never gains a
            // second control.
            if (_control != null)
            {
                _control.Update(field);
                return;
            }

            _control = new GpsTagControl(ItemView.Context, field);
            _llPlaceholder.AddView(_control);
        }
    }
}
