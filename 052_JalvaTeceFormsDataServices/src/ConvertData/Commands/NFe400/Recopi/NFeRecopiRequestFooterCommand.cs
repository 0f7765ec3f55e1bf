/*
 * Appends the Solicitacao end tag that closes one request. It reads no fields, so it must follow
 * the request header command on the same builder for the XML to nest correctly.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiRequestFooterCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</Solicitacao>");
        }
    }
}
