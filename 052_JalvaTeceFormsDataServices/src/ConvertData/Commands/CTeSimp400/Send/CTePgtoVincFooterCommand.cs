/*
 * Closes the pgtoVinc element with a fixed </pgtoVinc> and reads nothing from Data. It must follow
 * CTePgtoVincHeaderCommand and every CTePgtoVincPgtoCommand whose <pgto> element belongs inside
 * it.
 */
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTePgtoVincFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTePgtoVincFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</pgtoVinc>");
        }
    }
}
