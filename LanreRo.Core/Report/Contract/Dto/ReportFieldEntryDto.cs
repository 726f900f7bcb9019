/*
 * Records the value entered for one report field within one report entry.
 */
using System;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportFieldEntryDto
    {
        public Guid Id { get; set; }

        public ReportEntryDto ReportEntry { get; set; }

        public ReportFieldDto ReportField { get; set; }

        public string Value { get; set; }
    }
}
