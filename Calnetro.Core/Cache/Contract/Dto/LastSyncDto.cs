/*
 * Carries one DateTime value in a settable Date property and holds no other state.
 */
using System;

namespace Calnetro.Core.Cache.Contract.Dto
{
    public class LastSyncDto
    {
        public LastSyncDto()
        {
        }

        public DateTime Date { 
            get; 
            set;
        }
    }
}
