/*
 * Holds Where and Join text, both starting as empty strings.
 */
namespace ELDANOR.Common.LMS
{
	public class RollStrings
	{
		public string Where="";
		public string Join="";
	}
}
