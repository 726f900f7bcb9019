/*
 * Groups report skills under a named category tied to a template, and computes its score totals on
 * demand. None of these totals are serialized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanreRo.Core.Report.Contract.Dto
{
    public class ReportCategoryDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int Sorder { get; set; }

        public List<ReportSkillDto> Skills { get; set; }

        public Guid TemplateId { get; set; }

        /// <summary>
        /// Sums each skill's highest SkillLevelScore and rounds to two decimals. Skills must be
        /// non-null, and each skill needs at least one level because Max throws on an empty
        /// sequence. Skills topping out at 3 and 4.5 give 7.5.
        /// </summary>
        [JsonIgnore]
        public float MaxScore
        {
            get
            {
                float maxScore = 0;
                foreach(ReportSkillDto skill in this.Skills)
                {
                    maxScore += skill.SkillLevels.Max(x => x.SkillLevelScore);
                }
                return (float) Math.Round(maxScore, 2);
            }
        }

        /// <summary>
        /// Sums each skill's ScoreValue and rounds to two decimals.
        /// </summary>
        [JsonIgnore]
        public float Score
        {
            get
            {
                float score = 0;
                foreach(ReportSkillDto skill in this.Skills)
                {
                    score += skill.ScoreValue;
                }
                return (float) Math.Round(score, 2);
            }
        }
            
        /// <summary>
        /// A maximum of 7.5 and a score of 6 give a gap of 1.5.
        /// </summary>
        [JsonIgnore]
        public float SkillGap
        {
            get
            {
                return (float) Math.Round(this.MaxScore - this.Score, 2);
            }
        }

        /// <summary>
        /// The division is done in double, so a score of 6 out of 7.5 formats as "80.00 %". A
        /// MaxScore of 0 yields NaN or infinity text instead of an exception.
        /// </summary>
        [JsonIgnore]
        public string CategoryPercentText
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:###0.00} %", ((double) Score / (double) MaxScore) * 100);
            }
        }
    }
}
