/*
 * Appends </gIBSMonoAdValorem>, closing the element that
 * NFeDetImpostogIBSMonoAdValoremHeaderCommand opens. Anything appended between the two calls
 * becomes its content.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdValoremFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gIBSMonoAdValorem>");
        }
    }
}
