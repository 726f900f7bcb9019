/*
 * Wraps a version record together with the status of its lookup.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class VersionResultDto
    {
        public VersionResultDto()
        {
        }

        public VersionDto Version { get; set; }

        public ResultStatus Status { get; set; }
    }
}
