/*
 * Writes the </cobr> closing tag that matches the one CTeInfCTeNormCobrHeaderCommand appends. Data
 * goes to the base constructor but is never read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormCobrFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormCobrFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</cobr>");
        }
    }
}
