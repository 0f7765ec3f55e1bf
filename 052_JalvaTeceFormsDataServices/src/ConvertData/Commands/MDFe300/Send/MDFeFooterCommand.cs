/*
 * Closes the MDFe root element opened by the header command. When the engine's signature setting
 * equals SignatureState.InsertAssign, it first appends whatever DataServiceHelper.AssinarNFe
 * returns.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Creates the Footer of the Document
    /// </summary>
    public class MDFeFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeFooterCommand(string data) : base(data)
        {
            
        }

        public void Execute(StringBuilder sb)
        {

            if (Engine.Parans.Signature == SignatureState.InsertAssign)
                sb.Append(DataServiceHelper.AssinarNFe());

            // Appended after the optional signature so that markup ends up inside the root
            // element.
            sb.Append("</MDFe>");
        }

    }
}
