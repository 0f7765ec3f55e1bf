/*
 * Appends </infMunDescarga>, closing the element that MDFeInfDocInfMunDescargaHeaderCommand opens
 * and leaves open. It must therefore run after that header and after every command whose output
 * belongs inside the same element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeInfDocInfMunDescargaFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The constructor's data is not read, so any record routed here gives the same end
            // tag.
            sb.Append("</infMunDescarga>");
        }
    }
}
