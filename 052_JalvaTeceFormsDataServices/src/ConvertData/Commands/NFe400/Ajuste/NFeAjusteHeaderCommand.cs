/*
 * Opens the ajustar element by appending its start tag without reading its line. The chave and
 * integrarStatusFinal commands, which name <ajustar> as their parent label, write their tags after
 * it.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Ajuste
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeAjusteHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAjusteHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ajustar>");
        }
    }
}
