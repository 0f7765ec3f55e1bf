/*
 * Appends a literal </dadosAdic> to the shared StringBuilder and ignores Data. It closes the
 * element opened by NFeDadosAdicHeaderCommand, so it must run after that command and after every
 * element meant to sit inside dadosAdic.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicFooterCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        public NFeDadosAdicFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"</dadosAdic>");
        }
    }
}
