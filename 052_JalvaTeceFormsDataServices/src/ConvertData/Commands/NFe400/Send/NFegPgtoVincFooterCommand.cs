/*
 * Writes only the closing gPgtoVinc tag, ending the group opened by NFegPgtoVincHeaderCommand; the
 * line's data is not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFegPgtoVincFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFegPgtoVincFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gPgtoVinc>");
        }
    }
}
