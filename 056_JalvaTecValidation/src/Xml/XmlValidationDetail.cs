/*
 * Holds one registered schema: its reader, the anchor it applies at, and a filter for anchored
 * elements.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.Validation.Xml
{
    internal class XmlValidationDetail
    {
        public virtual Anchor Anchor { get; set; }
        public virtual XmlReader Reader { get; set; }
        public virtual Func<XElement, Boolean> Condition { get; set; } 
    }
}
