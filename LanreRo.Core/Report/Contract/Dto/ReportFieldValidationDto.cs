/*
 * A validation rule that pairs an operator and a value type with the string value a field is
 * checked against.
 */
using Newtonsoft.Json;
using System;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportFieldValidationDto
    {
        public Guid Id { get; set; }

        public ReportFieldValidationOperator Operator { get; set; }

        public ReportFieldValidationValueType ValueType { get; set; }

        public string Value { get; set; }
    }
}
