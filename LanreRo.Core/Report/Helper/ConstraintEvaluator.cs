/*
 * Decides whether a report field is shown or required by checking its constraints against the
 * current values of the other fields. Each constraint names another field by DependentOnId. Its
 * own Value is compared with that field's Value through EvaluateCondition, which picks integer,
 * double or string rules by the constraint's value type. Numeric rules order the dependent value
 * against the constraint value. String rules test the dependent value for emptiness, prefix,
 * suffix, substring or equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanreRo.Core.Report.Contract.Dto;

namespace LanreRo.Core.Report.Helper
    {
    public static class ConstraintEvaluator
        {
        /// <summary>
        /// Starts visible and turns invisible at the first Visible constraint whose condition
        /// fails; constraints of other types are skipped. Any exception while checking one
        /// constraint is swallowed and that constraint is ignored. Such exceptions include finding
        /// no field or several fields with the DependentOnId, an unparsable number, or an
        /// unsupported type or operator.
        /// </summary>
        public static bool EvaluateVisiblity(this ReportFieldDto field, IEnumerable<ReportFieldDto> fields)
            {
            var visible = true;

            foreach (var constraint in field.Constraints)
                {
                if (constraint.Type == ReportFieldConstraintType.Visible)
                    {
                    try
                        {
                        var dependentField = fields.Single(x => x.Id == constraint.DependentOnId);

                        if (!EvaluateCondition(constraint.ValueType, constraint.Operator, constraint.Value, dependentField.Value))
                            {
                            visible = false;
                            break;
                            }
                        }
                    catch (Exception)
                        {
                        }
                    }
                }

            return visible;
            }

        /// <summary>
        /// The field's own Mandatory flag wins outright. Otherwise the field is mandatory only when
        /// it has at least one Mandatory constraint and every such constraint holds; with none it
        /// is optional. Unlike visibility, a missing or duplicated dependent field throws here from
        /// Single.
        /// </summary>
        public static bool EvaluateMandatory(this ReportFieldDto field, IEnumerable<ReportFieldDto> fields)
            {
            if (field.Mandatory)
                {
                return true;
                }

            var mandatory = false;

            foreach (var constraint in field.Constraints)
                {
                if (constraint.Type == ReportFieldConstraintType.Mandatory)
                    {
                    mandatory = true;
                    var dependentField = fields.Single(x => x.Id == constraint.DependentOnId);

                    if (!EvaluateCondition(constraint.ValueType, constraint.Operator, constraint.Value, dependentField.Value))
                        {
                        mandatory = false;
                        break;
                        }
                    }
                }

            return mandatory;
            }

        /// <summary>
        /// A null or unlisted value type throws ArgumentException.
        /// </summary>
        static bool EvaluateCondition(ReportFieldConstraintValueType? valueType, ReportFieldConstraintOperator? operation, string value1, string value2)
            {
            switch (valueType)
                {
                case ReportFieldConstraintValueType.Integer: return EvaluateOperation<Int32>(operation, value1, value2);
                case ReportFieldConstraintValueType.Double: return EvaluateOperation<Double>(operation, value1, value2);
                case ReportFieldConstraintValueType.String: return EvaluateString(operation, value1, value2);
                default:
                    throw new ArgumentException(string.Format("Invalid Report Field Constraint Value Type: {0}", valueType));
                }
            }

        static bool EvaluateOperation<T>(ReportFieldConstraintOperator? operation, string value1, string value2)
            {
            var v1_isPresent = !string.IsNullOrEmpty(value1);
            var v2_isPresent = !string.IsNullOrEmpty(value2);

            // Parsing uses the current culture and throws FormatException on non-numeric text.
            var convertedValue1 = v1_isPresent ? (T)Convert.ChangeType(value1, typeof(T)) : default(T);
            var convertedValue2 = v2_isPresent ? (T)Convert.ChangeType(value2, typeof(T)) : default(T);
            
            // The dependent value comes first, so GreaterThan means the other field exceeds the
            // constraint: constraint "10" against field "12" gives Compare(12, 10) > 0, which is
            // true. Empty or null text becomes 0 before the comparison.
            var compared = Comparer<T>.Default.Compare(convertedValue2, convertedValue1);
            switch (operation)
                {
                case ReportFieldConstraintOperator.EqualTo: return compared == 0;
                case ReportFieldConstraintOperator.GreaterThan: return compared > 0;
                case ReportFieldConstraintOperator.GreaterThanEqualTo: return compared >= 0;
                case ReportFieldConstraintOperator.LessThan: return compared < 0;
                case ReportFieldConstraintOperator.LessThanEqualTo: return compared <= 0;
                default:
                    throw new ArgumentException(string.Format("Invalid Report Field Constraint Operator: {0}", operation));
                }
            }

        static bool EvaluateString(ReportFieldConstraintOperator? operation, string value1, string value2)
            {
            if (value1 == null)
                { value1 = string.Empty; }
            if (value2 == null)
                { value2 = string.Empty; }

            // IsEmpty and IsNotEmpty look only at the dependent value. With an empty constraint
            // value, Contains, StartsWith and EndsWith all return true. For example, constraint
            // "ab" against field "abc" passes StartsWith. StartsWith and EndsWith compare by
            // current culture, while Contains and EqualTo compare ordinally.
            switch (operation)
                {
                case ReportFieldConstraintOperator.IsEmpty: return value2.Equals(string.Empty);
                case ReportFieldConstraintOperator.Contains: return value2.Contains(value1);
                case ReportFieldConstraintOperator.EndsWith: return value2.EndsWith(value1);
                case ReportFieldConstraintOperator.EqualTo: return value2.Equals(value1);
                case ReportFieldConstraintOperator.StartsWith: return value2.StartsWith(value1);
                case ReportFieldConstraintOperator.IsNotEmpty: return !string.IsNullOrEmpty(value2);
                default:
                    throw new ArgumentException(string.Format("Invalid Report Field Constraint Operator: {0}", operation));
                }
            }
        }
    }
