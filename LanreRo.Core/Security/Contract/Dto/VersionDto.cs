/*
 * App version record holding a version string, a Mandatory flag, the Sorder value, separate
 * Android, iOS and UWP URLs, and a result status.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class VersionDto
    {
        public Guid Id { get; set; }

        public string Version { get; set; }

        public bool Mandatory { get; set; }

        public int Sorder { get; set; }

        public string AndroidUrl { get; set; }

        public string IosUrl { get; set; }

        public string UwpUrl { get; set; }

        public ResultStatus ResultStatus { get; set; }
    }
}
