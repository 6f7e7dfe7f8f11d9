/*
 * Gives a property a database field name and length; AllowMultiple permits several per property,
 * and AllowNull defaults to true.
 */
using System;

namespace ELDANOR.EnumAttributes
{
	[AttributeUsage (AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
	public class DBFieldAttribute : Attribute
    {
        public string FieldName { get; set; }
        public int FieldLength { get; set; } 
        public bool AllowNull { get; set; } = true;
	}
}
