/*
 * Message-shaped filter whose IsFilterActive flag is computed on each read rather than stored. The
 * flag is left out of JSON serialization.
 */
using Newtonsoft.Json;
using Calnetro.Core.CommonBusiness.Dto;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Message.Contract.Dto
{
    public class MessageFilterDto : MessageBaseDto
    {
        [JsonIgnore]
        public bool IsFilterActive { get { return CheckFilterActive(); } }

        private bool CheckFilterActive()
        {
            return false;
        }
    }
}
