/*
 * Shows a report field as a NumberedListControl inside a recycler row's ll_placeholder layout,
 * with one control per holder.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldNumberedListViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private NumberedListControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldNumberedListViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// On a later bind the holder keeps its control and only feeds it the new field.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new NumberedListControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
