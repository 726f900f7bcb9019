/*
 * Binds a report field to a RadioButtonListControlWithOptions in a recycler row, adding the
 * control to the ll_placeholder layout on first bind.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldRadioButtonListWithOptionsViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private RadioButtonListControlWithOptions _control;

		private LinearLayout _llPlaceholder;
		public ReportFieldRadioButtonListWithOptionsViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// When the holder is recycled for another field, the existing control is updated in
			// place and nothing new is added.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new RadioButtonListControlWithOptions(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
