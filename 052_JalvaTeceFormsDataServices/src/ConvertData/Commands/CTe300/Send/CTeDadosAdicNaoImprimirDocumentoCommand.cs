/*
 * Writes an empty NaoImprimirDocumento element at the current output position. The record's fields
 * are never read, so only the record's presence matters.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicNaoImprimirDocumentoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDadosAdicNaoImprimirDocumentoCommand(string data) : base(data)
        {
        }

 
        public void Execute(StringBuilder sb)
        {
            // Fixed text is appended with no split or checks, so every call adds exactly this
            // element.
            sb.Append("<NaoImprimirDocumento></NaoImprimirDocumento>");
        }
    }
}
