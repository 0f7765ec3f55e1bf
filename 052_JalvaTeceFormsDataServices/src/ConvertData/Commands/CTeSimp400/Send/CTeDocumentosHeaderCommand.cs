/*
 * Opens the documentos group by appending its start tag without reading the record;
 * CTeDocumentosFooterCommand writes the matching end tag, so each header needs one footer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDocumentosHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeDocumentosHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<documentos>");
        }
    }
}
