/*
 * Closes the detPag element that NFeDetPagHeaderCommand opens. It appends only the closing tag,
 * reads no columns from its data line and never reports errors.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetPagFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetPagFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</detPag>");
        }
    }
}
