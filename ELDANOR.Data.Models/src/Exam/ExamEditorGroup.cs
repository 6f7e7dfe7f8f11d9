/*
 * Serializable exam editor group; ID starts at -1 and both strings start empty.
 */
using System;

namespace ELDANOR.Data.Models.Exam
{
	[Serializable]
	public class ExamEditorGroup
	{
		public int ID { get; set; } = -1;
		public string Description { get; set; } = "";
		public string GroupName { get; set; } = "";
	}
}
