/*
 * Binds a report field to a CheckboxControl inside a recycler row, building the control once per
 * holder and adding it to the row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class CheckBoxViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private CheckboxControl _control;

		private LinearLayout _llPlaceholder;

		public CheckBoxViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// A recycled holder reuses its existing control and just updates it with the new
			// field.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new CheckboxControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
