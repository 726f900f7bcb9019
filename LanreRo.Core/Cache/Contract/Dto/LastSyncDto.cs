/*
 * Carries the single date of the last synchronization.
 */
using System;

namespace LanreRo.Core.Cache.Contract.Dto
{

    public class LastSyncDto 
    {
        public DateTime Date { get; set; }
    }
}
