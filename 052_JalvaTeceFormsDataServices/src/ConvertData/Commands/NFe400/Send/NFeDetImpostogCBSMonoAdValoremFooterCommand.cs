/*
 * Closes the <gCBSMonoAdValorem> element with a fixed end tag and ignores its data, so every child
 * group of that element must be appended before this command runs.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdValoremFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeDetImpostogCBSMonoAdValoremFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCBSMonoAdValorem>");
        }
    }
}
