/*
 * Holds the search criteria for entry documents: document identifiers, the issuer, recipient and
 * taker CNPJs, a date range, a value range, status and job filters, the requesting user, paging,
 * and sort columns. The class has no behaviour of its own. Every member is a public auto-property,
 * so the class can be filled in directly or round-tripped through XmlSerializer, with the
 * attributes below shaping how that serialization works.
 */
using JalvaTec.eForms.Services.Business.User;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EntryDocumentFilterVO
    {
        public int Status { get; set; }
        public long JobId { get; set; }
        public string DocNumber { get; set; }
        public string Serie { get; set; }
        public string CNPJEmit { get; set; }
        public string CNPJDest { get; set; }
        public string CNPJToma { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool UseEmissionDate { get; set; }
        public bool UseFilterDate { get; set; }
        public bool OnlyCurrentStatus { get; set; }
        public UserEntityDTO User { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// XmlSerializer cannot serialize a Dictionary, so the sort map is left out of XML. It only
        /// survives when the object is passed in memory.
        /// </summary>
        [XmlIgnore()]
        public System.Collections.Generic.Dictionary<string, string> ListSorting { get; set; }
        public long[] DocumentIds { get; set; }
        public string KeyList { get; set; }
        public string DocKey { get; set; }
        public int DocumentReceivedId { get; set; }
        /// <summary>
        /// Setting IsNullable to true makes a null bound serialize as an element marked xsi:nil,
        /// not as an omitted element.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public double? StartingValue { get; set; }     // Valor Inicial
        [XmlElement(IsNullable = true)]
        public double? EndingValue { get; set; }     // Valor Final
        public string XPed { get; set; }
        public string DestName { get; set; }
        public int JobType { get; set; }
        public int OperationType { get; set; }
    }
}
