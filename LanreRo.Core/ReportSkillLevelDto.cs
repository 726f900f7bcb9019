/*
 * A selectable level within a skill, holding display text, colors, images, selection state and an
 * optional score.
 */
using System;
using Newtonsoft.Json;

public class ReportSkillLevelDto
{
	public Guid Id { get; set; }
	public string Text { get; set; }
	public ReportSkillLevelInfoDto LevelInfo { get; set; }
	public string ForeColor { get; set; }
	public string BackColor { get; set; }
	public float? Score { get; set; }
	public int Sorder { get; set; }
	public bool Selected { get; set; }
	public string SelectedImage { get; set; }
	public string DeselectedImage { get; set; }

	/// <summary>
	/// Prefers LevelInfo.Score, then its own Score, and otherwise returns 0; for example, 2.456
	/// gives 2.46. LevelInfo is dereferenced, so it must be non-null.
	/// </summary>
	[JsonIgnore]
	public float SkillLevelScore
	{
		get
		{
			if (LevelInfo.Score != null)
			{
				return (float) Math.Round(LevelInfo.Score.Value, 2);
			}
			if (Score != null)
			{
				return (float) Math.Round(Score.Value, 2);
			}

			return (float) Math.Round(0.00, 2);
		}
	}
}
