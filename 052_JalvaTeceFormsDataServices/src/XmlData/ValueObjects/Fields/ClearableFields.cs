/*
 * A named, typed group of field ids that is read from and written to XML.
 * ClearableFieldsCollection maps to a ClearableFields array of ClearableFieldVO elements.
 * ClearAbleFieldsEIds is XML-ignored and derives a plain list of ids from that collection the
 * first time it is read.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields
{
    public class ClearableField
    {
        public string EId { get; set; }

        public ClearableField()
        {
        }

        public ClearableField(string eId)
        {
            EId = eId;
        }
    }

    public class ClearableFields
    {
        public ClearableFields()
        {
            ClearableFieldsCollection = new List<ClearableField>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public ClearableFielsTypeEnum Type { get; set; }

        [XmlArray("ClearableFields")]
        [XmlArrayItem("ClearableFieldVO")]
        public List<ClearableField> ClearableFieldsCollection { get; set; }

        private List<string> _clearAbleFieldsEIds;

        [XmlIgnore]
        public List<string> ClearAbleFieldsEIds
        {
            get
            {
                // The list is built once and then cached. Fields added to or replaced in
                // ClearableFieldsCollection after the first read do not appear here. For example,
                // entries with ids a and b give [a, b], and a third entry added later stays
                // missing. Null EIds are copied as null.
                if (_clearAbleFieldsEIds == null)
                {
                    _clearAbleFieldsEIds = new List<string>();
                    foreach (var f in ClearableFieldsCollection)
                    {
                        _clearAbleFieldsEIds.Add(f.EId);
                    }
                }
                return _clearAbleFieldsEIds;
            }
        }
    }
}
