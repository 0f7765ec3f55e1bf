/*
 * Closes the itensDinamicos element opened by NFeItensDinamicosHeaderCommand. The item elements in
 * between come from NFeItensDinamicosItemCommand, and this command ignores its own data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeItensDinamicosFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeItensDinamicosFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</itensDinamicos>");
        }
    }
}
