/*
 * Appends the closing ICMS tag for the element that CTeImpHeaderCommand opens after imp; the data
 * string is ignored, and imp is not closed here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpICMSFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {

        public CTeImpICMSFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</ICMS>");
        }
    }
}
