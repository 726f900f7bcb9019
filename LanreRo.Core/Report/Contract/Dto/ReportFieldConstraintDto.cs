/*
 * Attaches a typed constraint to a report field by the field's id. It can optionally depend on
 * another id and compare against a string value through an operator and a value type.
 */
using Newtonsoft.Json;
using System;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportFieldConstraintDto
    {

        public Guid Id { get; set; }

        public ReportFieldConstraintType Type { get; set; }

        public Guid ReportField { get; set; }

        /// <summary>
        /// DependentOnId, Operator and ValueType are nullable, so a constraint may carry no
        /// comparison at all.
        /// </summary>
        public Guid? DependentOnId { get; set; }

        public ReportFieldConstraintOperator? Operator { get; set; }

        public ReportFieldConstraintValueType? ValueType { get; set; }

        public string Value { get; set; }
    }
}
