/*
 * Layout settings for a supplemented document, standalone rather than derived from
 * ModalConfigBase. Its file names map to the same FileName and SecondFileName elements as the
 * base. It adds item counts for supplemented documents and for Prest entries, on first and second
 * pages in single and duplex layouts, all defaulting to 0.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigSupplemented
    {
        [XmlElement("FileName")]
        public string FileNameFirstPage { get; set; }

        [XmlElement("SecondFileName")]
        public string FileNameSecondPage { get; set; }

        public int DocSupplementedNumberItemsFirstPage { get; set; }
        public int DocSupplementedNumberItemsSecondPage { get; set; }
        public int PrestNumberItemsFirstPage { get; set; }
        public int PrestNumberItemsSecondPage { get; set; }
        public int DocSupplementedNumberItemsFirstPageDuplex { get; set; }
        public int DocSupplementedNumberItemsSecondPageDuplex { get; set; }
        public int PrestNumberItemsFirstPageDuplex { get; set; }
        public int PrestNumberItemsSecondPageDuplex { get; set; }
    }
}
