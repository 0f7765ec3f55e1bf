/*
 * One barcode entry of a document: field, code, kind and formatted text, each starting as an empty
 * string rather than null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents
{
    public class NFeDocumentoBarCode
    {
        public string Field = string.Empty;
        public string BarCode = string.Empty;
        public string Kind = string.Empty;
        public string Formatted = string.Empty;
    }
}
