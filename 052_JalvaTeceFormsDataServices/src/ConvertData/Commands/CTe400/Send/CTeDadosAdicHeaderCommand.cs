/*
 * Opens the dadosAdic element and reads no fields. It stays open until CTeDadosAdicFooterCommand
 * appends the closing tag, so each header needs a matching footer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDadosAdicHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<dadosAdic>");
        }
    }
}
