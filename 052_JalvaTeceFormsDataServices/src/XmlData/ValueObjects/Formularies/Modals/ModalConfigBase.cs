/*
 * Per-modal layout settings: first and second page file names, serialised as FileName and
 * SecondFileName, plus four document-origin item counts that default to 0.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigBase
    {
        [XmlElement("FileName")]
        public string FileNameFirstPage { get; set; }

        [XmlElement("SecondFileName")]
        public string FileNameSecondPage { get; set; }

        public int DocOriginNumberItemsFirstPage { get; set; }
        public int DocOriginNumberItemsSecondPage { get; set; }
        public int DocOriginNumberItemsSegFirstPage { get; set; }
        public int DocOriginNumberItemsSegSecondPage { get; set; }
    }
}
