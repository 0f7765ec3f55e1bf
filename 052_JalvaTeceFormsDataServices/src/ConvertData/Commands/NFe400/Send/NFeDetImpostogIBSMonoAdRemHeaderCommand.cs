/*
 * Opens a <gIBSMonoAdRem> element in the shared builder. Execute reads nothing from Data, and this
 * class does not write the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemHeaderCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdRemHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<gIBSMonoAdRem>");
        }
    }
}
