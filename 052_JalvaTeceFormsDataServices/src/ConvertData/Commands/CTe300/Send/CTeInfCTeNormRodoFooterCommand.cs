/*
 * Appends the rodo end tag without reading its data, closing the element that the rodo header
 * command opened once the commands for its children have written their parts.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormRodoFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</rodo>");
        }
    }
}
