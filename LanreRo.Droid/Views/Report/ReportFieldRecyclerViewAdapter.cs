/*
 * Turns each ReportFieldDto in the list into a row whose view holder class matches the field's
 * type. GetItemViewType reports the field's Type as an int, RecyclerView hands that int back to
 * OnCreateViewHolder to build the matching holder around an inflated view, and OnBindViewHolder
 * binds the item and then passes it to the holder's ConfigureViewHolder. The three methods work
 * from the adapter's item list, its binding context and its ItemClick and ItemLongClick commands.
 * Every case in the switch follows one pattern: inflate the view, give it a new binding context,
 * attach both commands and return the holder.
 */
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Droid.Views.Report.ViewHolder;
using System;

namespace LanreRo.Droid.Views.Report
{
    /// <summary>
    /// Picks a view holder class from each field's ReportFieldType, so one list can mix different
    /// kinds of form input rows.
    /// </summary>
    public class ReportFieldRecyclerViewAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// The binding context given here is kept by the base class, and OnCreateViewHolder later
        /// takes its LayoutInflaterHolder when it builds each row's own context.
        /// </summary>
        public ReportFieldRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        /// <summary>
        /// viewType is the int cast of ReportFieldType that GetItemViewType returns, and this
        /// switch casts it back.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A fresh binding context per holder keeps each row's bindings apart while sharing the
            // adapter's inflater.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder);

            // Every holder gets the adapter's ItemClick and ItemLongClick commands, so taps behave
            // the same whatever the field type.
            switch ((ReportFieldType)viewType)
            {
                // Each case passes viewType on unchanged to InflateViewForHolder, so the inflated
                // layout and the holder class are picked from the same number.
                case ReportFieldType.NumberedList:
                    {
                        // The braces give each case its own scope, which lets every case declare a
                        // variable with the same name, viewHolder.
                        var viewHolder = new ReportFieldNumberedListViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        // The object initializer sets Click and LongClick before the holder is
                        // returned, so both commands are in place by the time RecyclerView first
                        // binds the row.
                        return viewHolder;
                    }

                // For example, a field whose Type is Date makes GetItemViewType return
                // (int)ReportFieldType.Date. RecyclerView passes that value here, and the cast
                // back to the enum selects this case.
                case ReportFieldType.Date:
                    {
                        var viewHolder = new ReportFieldDateViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                // DateRange is a separate enum value from Date, so its rows get their own holder
                // class and are never recycled into single-date rows.
                case ReportFieldType.DateRange:
                    {
                        var viewHolder = new ReportFieldDateRangeViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.DropDown:
                    {
                        var viewHolder = new ReportFieldDropDownViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }


                case ReportFieldType.CheckBoxList:
                    {
                        var viewHolder = new ReportFieldCheckBoxListViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.RadioButtonList:
                    {
                        var viewHolder = new ReportFieldRadioButtonListViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                // The WithOptions variants are enum values of their own, each with its own holder
                // class, apart from the plain DropDown, CheckBoxList and RadioButtonList cases.
                case ReportFieldType.DropDownWithOptions:
                    {
                        var viewHolder = new ReportFieldDropDownWithOptionsViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.CheckBoxListWithOptions:
                    {
                        var viewHolder = new ReportFieldCheckBoxListWithOptionsViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.RadioButtonListWithOptions:
                    {
                        var viewHolder = new ReportFieldRadioButtonListWithOptionsViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.Time:
                    {
                        var viewHolder = new ReportFieldTimeViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }
                // All title types share one holder class, and their different viewType values
                // still give separate layouts and recycle pools.
                case ReportFieldType.Title:
                case ReportFieldType.SubTitle:
                case ReportFieldType.TitleStandard:
                    {
                        var viewHolder = new ReportFieldTitleViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }
                // TitleHeading builds the same ReportFieldTitleViewHolder as the title group
                // above, so the only thing that sets these rows apart is their viewType.
                case ReportFieldType.TitleHeading:
                    {
                        var viewHolder = new ReportFieldTitleViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }
                // Otp, GpsTag and CheckBox rows use holder classes named without the ReportField
                // prefix, but they still go through the same cast in OnBindViewHolder as the other
                // holders.
                case ReportFieldType.Otp:
                    {
                        var viewHolder = new OtpViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.GpsTag:
                    {
                        var viewHolder = new GpsTagViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                case ReportFieldType.CheckBox:
                    {
                        var viewHolder = new CheckBoxViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }

                // Any type not listed here, including values added to the enum later, falls back
                // to a plain text field holder.
                default:
                    {
                        // Casting an int to an enum in C# does not check that the value is
                        // defined, so a viewType with no named member also ends up here rather
                        // than throwing.
                        var viewHolder = new ReportFieldTextViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
                        {
                            Click = this.ItemClick,
                            LongClick = this.ItemLongClick
                        };
                        return viewHolder;
                    }
            }
        }

        /// <summary>
        /// base.OnBindViewHolder runs first so MvvmCross binds the data context before the holder
        /// applies its own setup.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // Each holder must derive from BaseViewHolder<ReportFieldDto>, or this cast throws.
            var item = (ReportFieldDto)this.GetItem(position);
            ((BaseViewHolder<ReportFieldDto>)holder).ConfigureViewHolder(item);
        }

        /// <summary>
        /// The enum value is the view type, so RecyclerView only recycles rows between fields of
        /// the same type.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            // GetItem returns object, so every item in the list must be a ReportFieldDto. Any
            // other type throws InvalidCastException, and a null item throws
            // NullReferenceException when Type is read.
            return (int)((ReportFieldDto)this.GetItem(position)).Type;
        }
    }
}
