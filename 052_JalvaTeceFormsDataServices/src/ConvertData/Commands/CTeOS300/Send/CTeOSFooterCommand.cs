/*
 * Closes infCte and the CTeOS root that the header command opened. When the engine's signature
 * setting is InsertAssign, the text from DataServiceHelper.AssinarNFe is placed between the two
 * closing tags; any other setting leaves it out.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSFooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCte>");
            if (this.Engine.Parans.Signature == SignatureState.InsertAssign)
            {
                sb.Append(DataServiceHelper.AssinarNFe());
            }
						sb.Append("</CTeOS>");
        }
    }
}
