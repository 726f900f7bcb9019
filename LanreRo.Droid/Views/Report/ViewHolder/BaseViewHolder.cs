/*
 * Abstract MvvmCross RecyclerView holder for items of type T; subclasses implement
 * ConfigureViewHolder to fill their view from one item when it is bound.
 */
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace LanreRo.Droid.Views.Report.ViewHolder
{
	public abstract class BaseViewHolder<T> : MvxRecyclerViewHolder
	{
		public abstract void ConfigureViewHolder(T item);

		public BaseViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}
	}
}
