/*
 * Appends only the </ICMS> end tag without reading Data. It closes the element that
 * NFeDetImpostoIcmsHeaderCommand opens, so it must run after that command and after whatever is
 * written inside.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeDetImpostoIcmsFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS>");
        }
    }
}
