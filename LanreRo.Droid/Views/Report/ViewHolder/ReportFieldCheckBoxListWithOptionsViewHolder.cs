/*
 * Row holder for report fields shown with a CheckBoxListControlWithOptions, which it creates on
 * first bind inside the row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldCheckBoxListWithOptionsViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private CheckBoxListControlWithOptions _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldCheckBoxListWithOptionsViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Later binds of a recycled holder hand the new field to Update and return, so the
			// placeholder keeps exactly one control.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new CheckBoxListControlWithOptions(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
