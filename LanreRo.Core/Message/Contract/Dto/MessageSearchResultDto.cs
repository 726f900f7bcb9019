/*
 * Search result carrying the matched messages and whether a filter was applied to them.
 */
using Calnetro.Core.CommonBusiness.Dto;
using System.Collections.Generic;

namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageSearchResultDto : BaseSearchResultDto
	{
        public List<MessageDto> Messages { get; set; }

		public bool IsFilterActive { get; set; }
	}
}
