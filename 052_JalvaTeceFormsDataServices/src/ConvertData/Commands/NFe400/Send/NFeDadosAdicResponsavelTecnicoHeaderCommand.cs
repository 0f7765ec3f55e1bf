/*
 * Appends a literal <RespTecContingencias> to the shared StringBuilder without reading Data. The
 * element remains open until NFeDadosAdicResponsavelTecnicoFooterCommand runs, so Contingencia
 * elements from NFeDadosAdicResponsavelTecnicoCommand land inside it only when that command runs
 * between the two.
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
    public class NFeDadosAdicResponsavelTecnicoHeaderCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        public NFeDadosAdicResponsavelTecnicoHeaderCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"<RespTecContingencias>");
        }
    }
}
