/*
 * Appends only the opening <cobr> tag, which pairs with the closing tag from
 * CTeInfCTeNormCobrFooterCommand; the input data is ignored.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormCobrHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormCobrHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<cobr>");
        }
    }
}
