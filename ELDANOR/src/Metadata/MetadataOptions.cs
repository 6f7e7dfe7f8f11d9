/*
 * JoinValues defaults to true and Separator to ¤; the other strings start empty.
 */
using System;

namespace ELDANOR.Metadata
{
    public class MetadataOptions 
    {
        public MetadataPrograms MetadataProgram;
        public string Username = "";
        public int SettingsID;
        public Boolean JoinValues = true;
        public String Separator = "¤";
        public String SQLSentence = "";
    }
}
