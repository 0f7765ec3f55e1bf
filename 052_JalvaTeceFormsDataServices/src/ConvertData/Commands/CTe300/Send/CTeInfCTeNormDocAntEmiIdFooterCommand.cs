/*
 * Appends only </idDocAnt>, closing the element that CTeInfCTeNormDocAntEmiIdHeaderCommand opens;
 * the data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntEmiIdFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntEmiIdFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</idDocAnt>");
        }
    }
}
