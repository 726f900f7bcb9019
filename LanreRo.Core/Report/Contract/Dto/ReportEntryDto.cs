/*
 * Holds one report entry's author, user, timestamps, score and location, plus two unserialized
 * display strings built from the score.
 */
using System;
using LanreRo.Core.Security.Contract.Dto;
using Newtonsoft.Json;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportEntryDto
    {
        public Guid Id { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }

        public UserDto Author { get; set; }

        public UserDto User { get; set; }

        public float Score { get; set; }

        public float MaxScore { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Score 7.5 of MaxScore 10 gives "75.00 %", without thousands separators. A MaxScore of 0
        /// yields NaN or infinity text rather than throwing.
        /// </summary>
        [JsonIgnore]
        public string PercentText
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:###0.00} %", ((double) Score / (double) MaxScore) * 100);
            }
        }

        /// <summary>
        /// Score 7.5 and MaxScore 10 give "(7.5 / 10)". The invariant culture keeps a dot as the
        /// decimal separator everywhere.
        /// </summary>
        [JsonIgnore]
        public string ScoreText
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0} / {1})", Score, MaxScore);
            }
        }

        /// <summary>
        /// Latitude and Longitude are nullable, so a missing location stays absent instead of
        /// becoming zero.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }


    }
}
