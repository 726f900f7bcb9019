/*
 * A named, typed and ordered group within a template, which can hold both fields and scoring
 * categories.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Calnetro.Core.CommonBusiness.Dto;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportFieldGroupDto
    {

        public Guid Id { get; set; }

        public ReportFieldGroupType Type { get; set; }

        public int Sorder { get; set; }

        public string Name { get; set; }

        public List<ReportFieldDto> Fields { get; set; }

        public List<ReportCategoryDto> Categories { get; set; }
    }
}
