/*
 * Holds the icon, text and link shown in one detail row.
 */
namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public class SchoolInfoDetailCell
	{
		public string Icon { get; set; }
		public string Text { get; set; }
		public string Uri { get; set; }
	}
}
