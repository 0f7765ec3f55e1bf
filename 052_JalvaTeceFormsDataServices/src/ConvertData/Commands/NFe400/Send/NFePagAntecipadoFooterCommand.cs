/*
 * Writes only the closing gPagAntecipado tag, ending the element that
 * NFeIdePagAntecipadoHeaderCommand opens; the line's fields are not read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFePagAntecipadoFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFePagAntecipadoFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gPagAntecipado>");
        }
    }
}
