/*
 * Appends an empty NaoImprimirDocumento element whenever it runs, without reading the record data,
 * so the element's presence is the only information it adds to the additional-data block.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicNaoImprimirDocumentoCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDadosAdicNaoImprimirDocumentoCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var tmp = "<NaoImprimirDocumento></NaoImprimirDocumento>";
            sb.Append(tmp);
        }
    }
}
