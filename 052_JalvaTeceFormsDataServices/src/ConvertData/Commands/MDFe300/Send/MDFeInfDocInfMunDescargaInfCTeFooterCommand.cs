/*
 * Appends </infCTe>, closing the element MDFeInfDocInfMunDescargaInfCTeCommand leaves open. It
 * must run after that command and after any content meant to sit inside infCTe.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfCTeFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeInfDocInfMunDescargaInfCTeFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infCTe>");
        }
    }
}
