/*
 * Opens the request list by appending the ListaSolicitacoes start tag with its default namespace.
 * The line data is not read, and the footer command must later append the matching end tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiHeaderCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<ListaSolicitacoes xmlns=\"http://www.fazenda.sp.gov.br/\">");
        }
    }
}
