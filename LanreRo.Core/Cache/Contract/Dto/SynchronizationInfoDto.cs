/*
 * Describes one synchronization by its date and whether it has completed.
 */
using System;

namespace LanreRo.Core.Cache.Contract.Dto
{

    public class SynchronizationInfoDto
    {
        public SynchronizationInfoDto()
        {
        }

        public DateTime Date { get; set; }

        public bool IsCompleted { get; set; }
    }
}
