/*
 * Appends the closing </dadosAdic> tag; it must come after the dadosAdic header and every element
 * command of that block, or the output is not well-formed.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDadosAdicFooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</dadosAdic>");
        }
    }
}
