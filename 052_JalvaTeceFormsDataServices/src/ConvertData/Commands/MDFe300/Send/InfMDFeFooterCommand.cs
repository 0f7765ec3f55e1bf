/*
 * Closes the infMDFe element by appending its fixed end tag; the record data handed to the
 * constructor is never read by Execute.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class InfMDFeFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public InfMDFeFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Writes a constant literal with no checks, so each call adds one more end tag.
            sb.Append("</infMDFe>");
        }
    }
}
