/*
 * Holds two language enums. LanguageTypes, marked obsolete, numbers its first six members by
 * position. LanguageCodes gives each language its Windows locale identifier, using the neutral
 * culture number for a bare language and the specific one for a language with a region.
 */
using System;
using System.ComponentModel;

namespace ELDANOR.Common
{
    //For Retakes
    [Obsolete("Old and somewhat incorrect collection of languages. LCID doesn't match. Use LanguageCodes instead!")]
    public enum LanguageTypes
    {
        /// <summary>
        /// da_DK through de_DE count from 0 to 5, so LanguageTypes.da_DK is 0, not the 1030 that
        /// LanguageCodes.da_DK holds; only en_AU, 3081, agrees between the two.
        /// </summary>
        da_DK,
        en,       
        no,
        fo_FO,
        kl_GL,
        de_DE,
        en_AU = 3081,
        None = 1000000,
    }


    public enum LanguageCodes
    {
        [Description("English")]
        en = 9,
        [Description("English (United States)")]
        en_US = 1033,

        [Description("Danish")]
        da = 6,
        [Description("Danish (Denmark)")]
        da_DK = 1030,

        [Description("Norwegian")]
        no = 20,
        [Description("Norwegian, Bokmål (Norway)")]
        nb_NO = 1044,

        [Description("Faroese")]
        fo = 56,
        [Description("Faroese (Faroe Islands)")]
        fo_FO = 1080,

        [Description("Greenlandic (Greenland)")]
        kl_GL = 1135,

        [Description("English (Australia)")]
        en_AU = 3081,

        [Description("German")]
        de = 7,
        [Description("German (Germany)")]
        de_DE = 1031,

        //More info:
        //https://en.wikipedia.org/wiki/Locale_(computer_software)

    }

}
