/*
 * Holds the messages of a synchronization; the constructor starts Messages as an empty list, so it
 * is non-null until reassigned.
 */
using System.Collections.Generic;

namespace LanreRo.Core.Cache.Contract.Dto
{

    public class SynchronizationResultDto
    {
        public SynchronizationResultDto()
        {
            Messages = new List<SynchronizationMessageDto>();
        }

        public IList<SynchronizationMessageDto> Messages { get; set; }
    }
}
