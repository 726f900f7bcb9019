/*
 * Recycler row holder that shows a report field with a TimeControl, built once and kept in the
 * row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldTimeViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private TimeControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldTimeViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Rebinding a recycled holder refreshes the existing control instead of adding a new
			// one.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new TimeControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
