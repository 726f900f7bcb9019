/*
 * Recycler row holder that displays a report field with a ReportFieldDateControl added to the
 * row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldDateViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private ReportFieldDateControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldDateViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// The control is built only once per holder; any later bind passes the new field to
			// Update.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new ReportFieldDateControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
