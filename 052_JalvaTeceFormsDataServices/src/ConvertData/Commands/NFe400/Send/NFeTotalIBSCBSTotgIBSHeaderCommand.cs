/*
 * Only appends the opening gIBS tag and reads no Data. NFeTotalIBSCBSTotgIBSFooterCommand writes
 * the gIBS totals and the matching close tag, so commands run between the two produce child
 * elements.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgIBSHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeTotalIBSCBSTotgIBSHeaderCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gIBS>");
        }
    }
}
