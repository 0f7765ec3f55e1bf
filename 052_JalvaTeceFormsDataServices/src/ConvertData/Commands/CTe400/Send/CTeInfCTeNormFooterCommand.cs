/*
 * Appends only the </infCTeNorm> closing tag, matching the opening tag from
 * CTeInfCTeNormHeaderCommand. Data is never read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {

        public CTeInfCTeNormFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCTeNorm>");
        }
    }
}
