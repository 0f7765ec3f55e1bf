/*
 * Closes the rodoOS element by appending its end tag. The data line given to the constructor is
 * not read, so whatever that line holds is ignored.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{

    public class CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand(String data) : base(data)
        {

        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</rodoOS>");
        }

    }
}
