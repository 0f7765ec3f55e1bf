/*
 * Appends </infDoc> without reading its input line, closing the element that the header command
 * opened with <infDoc>; both must run.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfDocFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infDoc>");
        }
    }
}
