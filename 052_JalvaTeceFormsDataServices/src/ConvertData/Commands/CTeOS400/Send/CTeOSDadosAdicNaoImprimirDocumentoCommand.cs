/*
 * Writes an empty NaoImprimirDocumento element each time this line is processed; Data is never
 * read, so the element's presence is all this line adds.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDadosAdicNaoImprimirDocumentoCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSDadosAdicNaoImprimirDocumentoCommand(string data) : base(data)
        {
        
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<NaoImprimirDocumento></NaoImprimirDocumento>");
        }
    }
}
