/*
 * Ends the CTe document. When the engine's Signature parameter casts to zero, it first appends
 * whatever DataServiceHelper.AssinarNFe returns, then closes the CTe root opened by
 * CTeHeaderCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeFooterCommand(string data) : base(data)
        {
        }

       
        public void Execute(StringBuilder sb)
        {
            // Any Signature value other than zero skips the helper call.
            if ((int)Engine.Parans.Signature == 0) {
              
                sb.Append(DataServiceHelper.AssinarNFe());


            }
            // Appended on both branches, so the root element is always closed.
            sb.Append("</CTe>");
        }

    }
}
