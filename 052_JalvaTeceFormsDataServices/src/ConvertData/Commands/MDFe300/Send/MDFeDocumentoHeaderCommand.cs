/*
 * Appends the opening documento tag. A later MDFeDocumentoFooterCommand appends the matching
 * closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeDocumentoHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeDocumentoHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// The data line is not read, so this step cannot fail or record an error.
        /// </summary>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<documento>");
        }
    }
}
