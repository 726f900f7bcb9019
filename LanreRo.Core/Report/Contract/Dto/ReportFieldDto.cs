/*
 * Describes one field of a report template: its type, label, choices, entered value, constraints,
 * validations and media. It also carries unserialized flags set at run time, and IsValid decides
 * validity from those flags and the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportFieldDto
    {
        public Guid Id { get; set; }

        public ReportFieldType Type { get; set; }

        public string Label { get; set; }

        public bool Mandatory { get; set; }

        public int Sorder { get; set; }

        /// <summary>
        /// Values lists the available entries, while Value holds the single entered text that
        /// IsValid inspects.
        /// </summary>
        public List<string> Values { get; set; }

        public string Value { get; set; }

        public int Status { get; set; }

        public List<ReportFieldConstraintDto> Constraints { get; set; }

        public List<ReportFieldValidationDto> Validations { get; set; }

        public List<MediaDto> Medias { get; set; }

        /// <summary>
        /// Checks run in order. Title fields always pass. A field with IsMandatory false passes
        /// whatever its value. An Otp field passes only when IsVerified is set. Any other field
        /// needs a non-empty Value that neither contains "|||;|;" nor ends with "|||" or "|-|". A
        /// mandatory text field with Value "a|||" fails.
        /// </summary>
        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                if(this.Type == ReportFieldType.Title)
                {
                    return true;
                }

                if(!this.IsMandatory)
                {
                    return true;
                }

                if(this.Type == ReportFieldType.Otp)
                {
                    if(!this.IsVerified)
                    {
                        return false;
                    }

                    return true;
                }
                if (Value == null ||
                    string.IsNullOrEmpty(this.Value) ||
                    this.Value.Contains("|||;|;") ||
                    this.Value.EndsWith("|||") ||
                    this.Value.EndsWith("|-|"))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// This flag is separate from the serialized Mandatory property, and IsValid reads only
        /// this one, so it must be set before validating.
        /// </summary>
        [JsonIgnore]
        public bool IsMandatory { get; set; }

        [JsonIgnore]
        public bool IsVisible { get; set; }

        [JsonIgnore]
        public bool IsInEdit { get; set; }

        [JsonIgnore]
        public bool IsVerified { get; set; }
    }
}
