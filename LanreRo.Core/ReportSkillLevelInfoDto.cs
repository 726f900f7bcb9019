/*
 * Level metadata whose optional Score overrides a level's own Score.
 */
using System;

public class ReportSkillLevelInfoDto
{
	public Guid Id { get; set; }
	public string Text { get; set; }
	public float? Score { get; set; }
}
