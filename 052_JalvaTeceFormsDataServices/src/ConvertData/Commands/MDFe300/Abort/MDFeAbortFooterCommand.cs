/*
 * Closes the abort element by appending its end tag to the shared output builder. The data line is
 * handed to the base class and not read here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Abort
{
    public class MDFeAbortFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeAbortFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</abort>");
        }
    }
}
