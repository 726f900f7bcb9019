/*
 * Holds one OtpControl per recycler row for a report field, hosted in the row's ll_placeholder
 * layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class OtpViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private OtpControl _control;

		private LinearLayout _llPlaceholder;

		public OtpViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// The control already exists from an earlier bind, so only its contents are refreshed.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new OtpControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
