/*
 * Writes only the closing gCompraGov tag, ending the element that NFeIdeCompraGovCommand opens and
 * leaves open; the line's fields are not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeIdeCompraGovFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeIdeCompraGovFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCompraGov>");
        }
    }
}
