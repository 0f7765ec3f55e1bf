/*
 * Appends only the closing </cobr> tag, which pairs with the opening tag from
 * CTeInfCTeNormCobrHeaderCommand; the constructor's data is never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormCobrFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormCobrFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</cobr>");
        }
    }
}
