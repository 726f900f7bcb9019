/*
 * A report skill with its selectable levels. The JsonIgnore properties are computed from the
 * selected level, which is the first one with Selected set, and are rounded to two decimals. They
 * evaluate to zero when no level is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class ReportSkillDto
{
	public Guid Id { get; set; }
	public string Text { get; set; }
	public int Sorder { get; set; }
	public List<ReportSkillLevelDto> SkillLevels { get; set; }

	/// <summary>
	/// Uses the level's SkillLevelScore, which prefers LevelInfo.Score over the level's own Score.
	/// </summary>
	[JsonIgnore]
	public float ScoreValue
	{
		get
		{
			ReportSkillLevelDto selectedLevel = SkillLevels.FirstOrDefault(x => x.Selected);

			if (selectedLevel == null)
			{
				return (float)Math.Round(0.00, 2);
			}

			return (float)Math.Round(selectedLevel.SkillLevelScore, 2);
		}
	}

	[JsonIgnore]
	public float SkillScore
	{
		get
		{
			var score = SkillLevels.FirstOrDefault(x => x.Selected)?.Score;
			if (score != null)
			{
				return (float) Math.Round(score.Value, 2);
			}

			return (float) Math.Round(0.00, 2);
		}
	}

	[JsonIgnore]
	public float SkillMaxScore
	{
		// LINQ Max throws on an empty sequence, so at least one level is needed here.
		get { return (float) Math.Round(SkillLevels.Max(x => x.SkillLevelScore), 2); }
	}

	[JsonIgnore]
	public float SkillScoreGap
	{
		// For example, a maximum of 3 with a selected level scoring 1.25 gives 1.75; with no level
		// selected the gap equals the maximum.
		get { return (float) Math.Round(SkillMaxScore - ScoreValue, 2); }
	}
}
