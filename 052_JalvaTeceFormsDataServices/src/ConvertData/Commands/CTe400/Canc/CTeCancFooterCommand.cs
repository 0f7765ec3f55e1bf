/*
 * Closes the cancCTe root that CTeCancHeaderCommand opens. It ignores its input line and must be
 * the last cancCTe command to append.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc
{
    public class CTeCancFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeCancFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</cancCTe>");
        }
    }
}
