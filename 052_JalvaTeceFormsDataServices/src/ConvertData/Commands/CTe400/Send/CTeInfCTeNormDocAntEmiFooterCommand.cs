/*
 * Appends the </emiDocAnt> tag that CTeInfCTeNormDocAntEmiHeaderCommand leaves open. Data is
 * passed to the base constructor but never read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormDocAntEmiFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {

        public CTeInfCTeNormDocAntEmiFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</emiDocAnt>");
        }
    }
}
