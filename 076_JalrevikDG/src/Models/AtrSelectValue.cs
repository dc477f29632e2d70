/*
 * Holds one option of a select attribute as a Value and Text pair, plus child options of the same
 * type, so options can form a tree.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class AtrSelectValue 
    {
        public string Value { get; set; }
        public string Text { get; set; }
        public string SelfJoin { get; set; }
        public List<AtrSelectValue> ChildAtrSelectValue { get; set; }
        public int Level { get; set; }

        
    }
}
