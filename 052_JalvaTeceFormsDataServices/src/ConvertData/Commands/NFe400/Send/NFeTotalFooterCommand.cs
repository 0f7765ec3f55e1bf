/*
 * Writes only the closing total tag, which pairs with the total header command. The data line is
 * never read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFeTotalFooterCommand
    /// </summary>
    public class NFeTotalFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeTotalFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Must come after the ICMSTot, ISSQNtot and retTrib commands so that those elements
            // end up inside total.
            sb.Append(@"</total>");
        }
    }
}
