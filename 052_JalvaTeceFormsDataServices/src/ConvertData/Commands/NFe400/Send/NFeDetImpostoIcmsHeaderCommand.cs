/*
 * Appends only the <ICMS> start tag and reads nothing from Data. NFeDetImpostoIcmsFooterCommand
 * appends the matching </ICMS>, so this command has to come first.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeDetImpostoIcmsHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("<ICMS>");
        }
    }
}
