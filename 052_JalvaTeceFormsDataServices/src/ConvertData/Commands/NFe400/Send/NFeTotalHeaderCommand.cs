/*
 * Writes only the opening total tag. The data line is ignored, and the total footer command closes
 * the tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFeTotalHeaderCommand
    /// </summary>
    public class NFeTotalHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeTotalHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The commands that write total-related content, such as ICMSTot, ISSQNtot, retTrib
            // and the vProdLiqTot value, append between this tag and the footer.
            sb.Append(@"<total>");
        }
    }
}
