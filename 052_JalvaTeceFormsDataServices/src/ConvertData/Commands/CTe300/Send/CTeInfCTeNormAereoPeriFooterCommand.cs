/*
 * Writes only the closing </peri> tag and ignores its Data; it must follow the peri header
 * command, which leaves that element open for nested content such as infTotAP.
 */
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAereoPeriFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoPeriFooterCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</peri>");
        }
    }
}
