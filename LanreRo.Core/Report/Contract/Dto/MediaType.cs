/*
 * Kinds of media, numbered 0 to 7. Youtube is an alias with the same value, 5, as YouTube.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
	public enum MediaType
	{
		Image = 0,
		ExternalImage = 1,
		Audio = 2,
		Video = 3,
		ExternalLink = 4,
		YouTube = 5,
		Thumbnail = 6,
		GIF = 7,
		Youtube = YouTube,
	}
}
