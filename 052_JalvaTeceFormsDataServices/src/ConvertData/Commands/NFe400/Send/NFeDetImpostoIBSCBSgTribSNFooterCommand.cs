/*
 * Appends only the </gTribSN> end tag and reads nothing from Data. It closes the element that
 * NFeDetImpostoIBSCBSgTribSNHeaderCommand opens, so it must run after that command and after the
 * group's contents.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgTribSNFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgTribSNFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</gTribSN>");
        }
    }
}
