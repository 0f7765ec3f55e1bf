/*
 * Holds the filter, paging and sorting settings for a document process query as settable
 * properties shaped for XML serialization. Sorting lives in the ListSorting dictionary, which the
 * serializer skips, and is exposed to it through the list-typed ListSortingLst; the nullable value
 * bounds are written only when they hold a value.
 */
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Job;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JalvaTec.Services.Business.LogDocument
{
    public class ProcessManagerFilterVO
    {
        public int Status { get; set; }
        public int CorrectionStatus { get; set; }
        public long JobId { get; set; }
        public string DocNumber { get; set; }
        public string Dest { get; set; }
        public string Serie { get; set; }
        public string KeyList { get; set; }
        public string DocKey { get; set; }
        public string CNPJ { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool UseEmissionDate { get; set; }
        public bool UseFilterDate { get; set; }
        public bool OnlyCurrentStatus { get; set; }
        public UserEntityDTO User { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }

        /// <summary>
        /// The getter copies ListSorting into a new list on each read (empty when the dictionary is
        /// null), so editing the returned list does not change the filter; the setter rebuilds the
        /// dictionary and throws on a null list or a repeated key.
        /// </summary>
        public List<KeyValuePair<string, string>> ListSortingLst
        {
            get
            {
                return ListSorting == null ? new List<KeyValuePair<string, string>>() : ListSorting.ToList();
            }
            set
            {
                ListSorting = value.ToDictionary(x => x.Key, x => x.Value);
            }
        }

        [XmlIgnore]
        public Dictionary<string, string> ListSorting { get; set; }
        public long[] DocumentIds { get; set; }
        public int JobType { get; set; }
        public string ERPControl { get; set; }

        [XmlElement(IsNullable = true)]
        public double? StartingValue { get; set; }

        [XmlElement(IsNullable = true)]
        public double? EndingValue { get; set; }
        public string XPed { get; set; }
        public string DestName { get; set; }
        public int CorrectionType { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerializeStartingValue, and ShouldSerializeEndingValue below,
        /// to decide whether to write the element, so a null bound is left out of the XML.
        /// </summary>
        public bool ShouldSerializeStartingValue()
        {
            return StartingValue.HasValue;
        }

        public bool ShouldSerializeEndingValue()
        {
            return EndingValue.HasValue;
        }
    }
}
