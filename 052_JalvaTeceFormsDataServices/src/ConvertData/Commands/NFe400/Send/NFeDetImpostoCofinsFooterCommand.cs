/*
 * Closes the <COFINS> group opened by the COFINS header command. Execute ignores its data and only
 * appends the end tag, so it must run after that header and any group commands for the output to
 * be well formed.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System.Text;

    public class NFeDetImpostoCofinsFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoCofinsFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</COFINS>");
        }
    }
}
