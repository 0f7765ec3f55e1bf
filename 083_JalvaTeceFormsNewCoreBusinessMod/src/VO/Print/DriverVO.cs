/*
 * Printer driver made of named commands, held as a list and as a dictionary keyed by string.
 */
using JalvaTec.eForms.New.Core.VO;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Print
{
    public class DriverCommandVO : ICloneable
    {
        public string Name { get; set; }
        public string Command { get; set; }

        public object Clone()
        {
            // A shallow copy; since both members are strings, changing the copy's properties
            // leaves the original unchanged.
            return MemberwiseClone();
        }
    }

    public class DriverVO : Entity
    {
        public DriverVO()
        {
            Commands = new List<DriverCommandVO>();
            DictCommands = new Dictionary<string, DriverCommandVO>();
        }
        public virtual string Name { get; set; }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this dictionary; the Commands list is
        /// serialized.
        /// </summary>
        [XmlIgnore]
        public virtual IDictionary<string, DriverCommandVO> DictCommands { get; set; }
        
        public virtual List<DriverCommandVO> Commands { get; set; }

        public virtual string XmlData { get; set; }
    }
}
