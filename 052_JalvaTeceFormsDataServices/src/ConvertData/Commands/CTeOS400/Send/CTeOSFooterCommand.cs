/*
 * Closes the infCte element, optionally inserts the output of DataServiceHelper.AssinarNFe, and
 * then closes the CTeOS root opened by the header command.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSFooterCommand(string data) : base(data)
        {
           
        }

        public void Execute( StringBuilder sb)
        {
            sb.Append("</infCte>");
            // The AssinarNFe block is inserted only when Signature is 0; any other value skips it.
            if (Engine.Parans.Signature == 0)
            {
                sb.Append(DataServiceHelper.AssinarNFe());
            }
            sb.Append("</CTeOS>");
        }
    }
}
