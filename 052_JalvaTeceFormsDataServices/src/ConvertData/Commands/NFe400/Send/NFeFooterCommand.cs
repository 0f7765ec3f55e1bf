/*
 * Closes infNFe and then the NFe root. When the engine's signature setting is InsertAssign, the
 * output of DataServiceHelper.AssinarNFe goes between those two closing tags, so the signature
 * ends up inside NFe but after infNFe.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infNFe>");
            if(Engine.Parans.Signature == SignatureState.InsertAssign)
            {
                sb.Append(DataServiceHelper.AssinarNFe());
            }
            sb.Append("</NFe>");
        }
    }
}
