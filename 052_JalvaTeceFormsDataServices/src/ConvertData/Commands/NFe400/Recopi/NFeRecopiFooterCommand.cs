/*
 * Closes the request list by appending the ListaSolicitacoes end tag. It never reads its input
 * line, and the XML nests correctly only if the header command opened the list earlier on the same
 * builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiFooterCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</ListaSolicitacoes>");
        }
    }
}
