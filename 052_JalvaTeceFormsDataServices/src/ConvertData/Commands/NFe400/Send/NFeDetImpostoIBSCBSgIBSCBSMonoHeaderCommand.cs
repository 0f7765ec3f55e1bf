/*
 * Appends only the <gIBSCBSMono> start tag and reads nothing from Data.
 * NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand writes the item totals and the matching end tag, so
 * this command must run before it.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgIBSCBSMonoHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgIBSCBSMonoHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<gIBSCBSMono>");            
        }
    }
}
