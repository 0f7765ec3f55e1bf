/*
 * Opens the <gCBSMonoAdRem> element without reading its data. The child group commands and then
 * the matching footer command append after it to complete the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdRemHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeDetImpostogCBSMonoAdRemHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gCBSMonoAdRem>");
        }
    }
}
