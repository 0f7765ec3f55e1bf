/*
 * Groups one document's formulary name, its barcode entries, its additional fields and its
 * document type. Every field starts initialised, so a new instance never holds a null list or a
 * null formulary string.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents
{
    public class NFeDocument
    {
        public string Formulary = string.Empty;
        public List<NFeDocumentoBarCode> BarCodes = new List<NFeDocumentoBarCode>();
        public List<AdditionalField> Additionals = new List<AdditionalField>();
        /// <summary>
        /// Stays the Outro member until a caller sets the type.
        /// </summary>
        public DocumentTypeEnum DocumentType = DocumentTypeEnum.Outro;
    }
}
