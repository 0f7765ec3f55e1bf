/*
 * Appends the opening infDoc tag. MDFeInfDocFooterCommand appends the matching closing tag later.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeInfDocHeaderCommand(string data) 
            : base(data)
        {
        }

        /// <summary>
        /// The data line is not read, so this step cannot fail or record an error.
        /// </summary>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<infDoc>");
        }
    }
}
