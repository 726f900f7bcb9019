/*
 * Displays a report field through a ReportFieldTextControl placed in a recycler row's
 * ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldTextViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private ReportFieldTextControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldTextViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Only the first bind builds the control; later binds reuse it and pass the new field
			// to Update.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new ReportFieldTextControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
