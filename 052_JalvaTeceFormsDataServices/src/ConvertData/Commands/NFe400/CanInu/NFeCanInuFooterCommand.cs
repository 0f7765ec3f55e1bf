/*
 * Closes the nfeCancInut element opened by NFeCanInuHeaderCommand. The line's data is unused, so
 * correct nesting depends on this command running after the header's tags.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.CanInu
{
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeCanInuFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeCanInuFooterCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</nfeCancInut>");
        }
    }
}
