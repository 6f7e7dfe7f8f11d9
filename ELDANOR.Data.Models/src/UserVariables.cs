/*
 * Extends UserVariablesCore with two DataTable properties, one for the active schema and one for a
 * shopping cart, and is Serializable like its base.
 */
using System;
using ELDANOR.Common.SSO;
using ELDANOR.Data.Models.Exam;

namespace ELDANOR.Data.Models
{
    [Serializable]
    public class UserVariables : UserVariablesCore
    {
        public System.Data.DataTable SchemaActive { get; set; }
        public System.Data.DataTable ShoppingCart { get; set; }
    }
}
