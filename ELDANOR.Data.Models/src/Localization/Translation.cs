/*
 * A culture name paired with a dictionary of translated entries keyed by string.
 */
using System.Collections.Generic;

namespace ELDANOR.Data.Models.Localization
{
    public class Translation
    {
		public string Culture { get; set; }
		public Dictionary<string, string> Entries { get; set; }
	}
}
