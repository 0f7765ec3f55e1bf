/*
 * Appends only </infCTeNorm>, closing the element opened by CTeInfCTeNormHeaderCommand; the data
 * is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCTeNorm>");
        }
    }
}
