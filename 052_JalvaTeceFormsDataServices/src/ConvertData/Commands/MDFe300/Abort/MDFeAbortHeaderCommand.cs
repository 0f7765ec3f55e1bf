/*
 * Opens the abort element by appending its start tag to the shared output builder. No field of the
 * data line is parsed here; the line is only handed to the base class.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Abort
{
    public class MDFeAbortHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeAbortHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<abort>");
        }
    }
}
