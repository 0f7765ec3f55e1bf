/*
 * Appends the closing consMDFeNaoEnc tag to the shared builder, ending the element that the header
 * command opens with its namespace and version. The line data is not read.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.ConsultDocNotClosed
{
    public class MDFeConsultDocNotClosedFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeConsultDocNotClosedFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</consMDFeNaoEnc>");
        }
    }
}
