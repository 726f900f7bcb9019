/*
 * Kinds of report field input, from text and number entry to option lists, dates and times,
 * titles, GPS tags and tables. Values run without gaps from 0 to 22.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum ReportFieldType
	{
		SingleLine = 0,
		MultiLine = 1,
		WholeNumber = 2,
		Decimal = 3,
		ActionPlan = 4,
		Date = 5,
		DateRange = 6,
		DropDown = 7,
		CheckBoxList = 8,
		RadioButtonList = 9,
		DropDownWithOptions = 10,
		CheckBoxListWithOptions = 11,
		RadioButtonListWithOptions = 12,
		Time = 13,
		Title = 14,
		Otp = 15,
		GpsTag = 16,
		CheckBox = 17,
		SubTitle = 18,
		NumberedList = 19,
		TitleStandard = 20,
		TitleHeading = 21,
		Table = 22
	}
}
