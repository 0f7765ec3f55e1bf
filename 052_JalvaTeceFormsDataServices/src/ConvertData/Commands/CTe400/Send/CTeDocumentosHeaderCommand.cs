/*
 * Opens the documentos element, the outer wrapper for documento elements, without reading its
 * record. CTeDocumentosFooterCommand writes the matching close tag, so both must run for the XML
 * to stay well formed.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentosHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDocumentosHeaderCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append("<documentos>");
        }
        #endregion
    }
}
