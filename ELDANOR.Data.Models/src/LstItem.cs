/*
 * Serializable value and text pair, both starting as empty strings, used for list entries in
 * UserVariablesCore.
 */
using System;

namespace ELDANOR.Data.Models
{
    [Serializable]
    public class LstItem
    {
        public string Value { get; set; } = "";
        public string Text { get; set; } = "";
    }
}
