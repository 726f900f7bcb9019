/*
 * Renders a report field as a CheckBoxListControl in a recycler row; the constructor finds the
 * ll_placeholder layout that hosts it.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldCheckBoxListViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private CheckBoxListControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldCheckBoxListViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// On rebinding, the same control is updated instead of another being added to the
			// placeholder.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new CheckBoxListControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
