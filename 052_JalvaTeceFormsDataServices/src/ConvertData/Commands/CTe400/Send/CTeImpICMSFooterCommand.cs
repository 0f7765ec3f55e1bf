/*
 * Appends the closing ICMS tag, matching the one written by CTeImpHeaderCommand. It ignores Data.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpICMSFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpICMSFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            sb.Append($"</ICMS>");
        }
    }
}
