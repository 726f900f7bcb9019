/*
 * Binds a report field to a DropDownControl in a recycler row, inside the ll_placeholder layout
 * found when the holder is made.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldDropDownViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private DropDownControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldDropDownViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Recycled holders keep their control and refresh it rather than adding another.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new DropDownControl(ItemView.Context, field);
			_llPlaceholder.AddView(_control);
		}
	}
}
