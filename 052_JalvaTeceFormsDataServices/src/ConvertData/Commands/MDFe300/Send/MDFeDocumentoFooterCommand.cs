/*
 * Appends the closing documento tag, which pairs with the opening tag written by
 * MDFeDocumentoHeaderCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeDocumentoFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeDocumentoFooterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// The data line is ignored, so this step cannot fail or record an error.
        /// </summary>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</documento>");
        }
    }
}
