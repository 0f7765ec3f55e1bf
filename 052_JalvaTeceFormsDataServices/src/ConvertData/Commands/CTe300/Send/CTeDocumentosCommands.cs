/*
 * Emits the opening and closing documentos tags as two separate commands that ignore their record
 * data. The caller must therefore run the header before, and the footer after, whatever content
 * belongs inside the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{

    public class CTeDocumentosFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDocumentosFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</documentos>");
        }
    }

    public class CTeDocumentosHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDocumentosHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<documentos>");
        }
    }
}
