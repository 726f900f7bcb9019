/*
 * Shows a report field through a DateRangeControl held in a recycler row's ll_placeholder layout,
 * one control per holder.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldDateRangeViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private DateRangeControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldDateRangeViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Reuse path: a recycled holder refreshes its existing control with the new field.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new DateRangeControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
