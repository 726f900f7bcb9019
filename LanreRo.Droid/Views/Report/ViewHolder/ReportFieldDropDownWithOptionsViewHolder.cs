/*
 * Row holder that presents a report field with a DropDownControlWithOptions, created on first bind
 * and placed in the row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldDropDownWithOptionsViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private DropDownControlWithOptions _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldDropDownWithOptionsViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			 _llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// Subsequent binds update the existing control, so recycling never stacks controls in
			// the placeholder.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new DropDownControlWithOptions(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
