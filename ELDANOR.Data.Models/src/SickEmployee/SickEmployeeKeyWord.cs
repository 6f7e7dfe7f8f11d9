/*
 * A keyword of a given type and language. Its time window starts unbounded, with StartTime at
 * MinValue and EndTime at MaxValue.
 */
using System;
using ELDANOR.Common.SickEmployee;
namespace ELDANOR.Data.Models.SickEmployee
{
    public class SickEmployeeKeyWord
    {
        public KeyWordTypes KeyWordType;
        public Common.LanguageTypes Language;
        public string KeyWord = "";
        public DateTime StartTime = DateTime.MinValue;
        public DateTime EndTime = DateTime.MaxValue;
    }
}
