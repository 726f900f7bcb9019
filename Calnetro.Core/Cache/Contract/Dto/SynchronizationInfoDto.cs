/*
 * Carries a DateTime and a completion flag as two settable properties, with no behaviour of their
 * own.
 */
using System;

namespace Calnetro.Core.Cache.Contract.Dto
{
    public class SynchronizationInfoDto
    {
        public SynchronizationInfoDto()
        {
        }

        public DateTime Date { 
            get; 
            set;
        }

        public bool IsCompleted { 
            get; 
            set;
        }
     }
}
