/*
 * Appends the regSaida end tag. It reads no fields, and the output is well-formed only after the
 * body command has opened regSaida and its child commands have closed their own elements.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaFooterCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</regSaida>");
        }
    }
}
