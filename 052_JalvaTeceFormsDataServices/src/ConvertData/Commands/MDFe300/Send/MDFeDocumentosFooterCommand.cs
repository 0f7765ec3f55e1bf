/*
 * Appends the closing documentos tag, which pairs with the opening tag written by
 * MDFeDocumentosHeaderCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeDocumentosFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeDocumentosFooterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// The data line is not read, so this step cannot fail or record an error.
        /// </summary>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</documentos>");
        }
    }
}
