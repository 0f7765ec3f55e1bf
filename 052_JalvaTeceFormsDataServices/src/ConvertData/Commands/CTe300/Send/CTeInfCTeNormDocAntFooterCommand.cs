/*
 * Appends only </docAnt>, closing the element that CTeInfCTeNormDocAntHeaderCommand opens; the
 * data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</docAnt>");
        }
    }
}
