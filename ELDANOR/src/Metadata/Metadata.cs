/*
 * A plain record for one metadata value: flags, a template number, and strings for the value,
 * template, surrounding static text, database field and key, all starting empty.
 */
using System;

namespace ELDANOR.Metadata
{
    public class Metadata
    {
        public Boolean Required;		
        public Boolean Upload;		
        public Boolean FoundInTable;		
        public Int32 TemplateNumber;		
        public String Value="";		
        public String ObjectName="";
        public String Template="";		
        public String StaticTextPre="";		
        public String DBField="";		
        public String StaticTextPost="";		
        public String KeyName="";		
    }
}
