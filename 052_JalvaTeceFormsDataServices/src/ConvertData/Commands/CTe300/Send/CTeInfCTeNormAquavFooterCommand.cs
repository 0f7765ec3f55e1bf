/*
 * Appends only the closing </aquav> tag, ending the element that the aquav header command opens
 * and leaves open. It reads no data and cannot fail on its input.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</aquav>");
        }
    }
}
