/*
 * Recycler row holder rendering a report field through a RadioButtonListControl hosted in the
 * row's ll_placeholder layout.
 */
using Android.Views;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Controls;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Widget;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public class ReportFieldRadioButtonListViewHolder : BaseViewHolder<ReportFieldDto>
	{
		private RadioButtonListControl _control;

		private LinearLayout _llPlaceholder;

		public ReportFieldRadioButtonListViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
			_llPlaceholder = itemView.FindViewById<LinearLayout>(Resource.Id.ll_placeholder);
		}

		public override void ConfigureViewHolder(ReportFieldDto field)
		{
			// The first bind creates and adds the control; later binds of the recycled holder just
			// call Update with the new field.
			if (_control != null)
			{
				_control.Update(field);
				return;
			}

			_control = new RadioButtonListControl(ItemView.Context, field);
				_llPlaceholder.AddView(_control);
		}
	}
}
