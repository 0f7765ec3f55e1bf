/*
 * Writes the closing ajustar tag and reads nothing from its line. The opening tag from
 * NFeAjusteHeaderCommand and the field tags must already be in the builder for the element to
 * close properly.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Ajuste
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeAjusteFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAjusteFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ajustar>");
        }
    }
}
