/*
 * Writes only the opening gPgtoVinc tag; NFegPgtoVincFooterCommand closes it, and
 * NFegPgtoVincgPgtoCommand output can go in between.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFegPgtoVincHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFegPgtoVincHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gPgtoVinc>");
        }
    }
}
