/*
 * Search request adding an IsSync flag to the base search parameters.
 */
using Calnetro.Core.CommonBusiness.Dto;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageSearchDto : BaseSearchDto
    {
        public bool IsSync { get; set; }
    }
}
