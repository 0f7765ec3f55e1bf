/*
 * Appends a literal </RespTecContingencias> to the shared StringBuilder without reading Data. It
 * closes the element opened by NFeDadosAdicResponsavelTecnicoHeaderCommand, so it has to run after
 * that command and after any Contingencia elements that belong inside it.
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
    public class NFeDadosAdicResponsavelTecnicoFooterCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        public NFeDadosAdicResponsavelTecnicoFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"</RespTecContingencias>");
        }
    }
}
