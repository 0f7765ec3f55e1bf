/*
 * Appends an empty NaoImprimirDocumento element to the shared StringBuilder every time Execute
 * runs; Data is never read, so the element's presence is the command's whole output.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicNaoImprimirDocumentoCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        public NFeDadosAdicNaoImprimirDocumentoCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"<NaoImprimirDocumento></NaoImprimirDocumento>");
        }
    }
}
