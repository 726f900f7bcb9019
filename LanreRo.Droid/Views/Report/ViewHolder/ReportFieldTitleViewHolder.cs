/*
 * Presents a report field through a TitleControl inside a recycler row's ll_placeholder layout,
 * one control per holder.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldTitleViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private TitleControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldTitleViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// After the first bind the control exists, so the new field only goes to Update.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new TitleControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
