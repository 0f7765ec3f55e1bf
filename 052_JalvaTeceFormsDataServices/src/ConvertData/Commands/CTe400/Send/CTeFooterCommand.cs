/*
 * Closes the CTe element opened by CTeHeaderCommand. When Engine.Parans.Signature is InsertAssign,
 * it first appends the text from DataServiceHelper.AssinarNFe(), so that text lands inside CTe
 * after all other content.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Insere a assinatura do XML
            if (Engine.Parans.Signature == SignatureState.InsertAssign)
            {
                sb.Append(DataServiceHelper.AssinarNFe());
            }

            sb.Append("</CTe>");
        }
    }
}
