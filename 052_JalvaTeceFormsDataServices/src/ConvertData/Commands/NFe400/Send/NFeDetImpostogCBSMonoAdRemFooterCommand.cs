/*
 * Closes the <gCBSMonoAdRem> element with a fixed end tag and ignores its data, so the header
 * command and any child groups must be appended before it runs.
 */
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdRemFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeDetImpostogCBSMonoAdRemFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCBSMonoAdRem>");
        }
    }
}
