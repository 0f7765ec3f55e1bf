/*
 * Appends only the closing </ICMS40> tag to the shared StringBuilder. The data given to the
 * constructor is passed to the base class but never read by Execute.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms40FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIcmsIcms40FooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS40>");
        }
    }
}
