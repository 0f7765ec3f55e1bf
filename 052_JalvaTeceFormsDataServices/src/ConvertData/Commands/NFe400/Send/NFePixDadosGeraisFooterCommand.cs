/*
 * Closes the dados element that NFePixDadosGeraisHeaderCommand opens and fills. It appends only
 * the closing tag and does not read its data line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFePixDadosGeraisFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePixDadosGeraisFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</dados>");
        }
    }
}
