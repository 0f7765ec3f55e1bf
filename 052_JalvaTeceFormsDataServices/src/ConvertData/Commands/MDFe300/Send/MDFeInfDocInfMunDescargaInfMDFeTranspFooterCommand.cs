/*
 * Appends </infMDFeTransp> to balance the start tag that
 * MDFeInfDocInfMunDescargaInfMDFeTranspCommand writes without closing. It ignores its own data, so
 * only its position in the call sequence matters.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfMDFeTranspFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeInfDocInfMunDescargaInfMDFeTranspFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infMDFeTransp>");
        }
    }
}
