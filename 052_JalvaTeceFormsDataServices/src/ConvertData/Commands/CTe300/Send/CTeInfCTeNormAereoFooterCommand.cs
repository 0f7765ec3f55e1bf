/*
 * Writes only the closing </aereo> tag and ignores its Data; it pairs with the aereo header
 * command, which opens the element, and any nested elements must be written between the two.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAereoFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoFooterCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</aereo>");
        }
    }
}
