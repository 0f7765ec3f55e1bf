/*
 * Appends the closing enviMDFe tag to the shared StringBuilder, which closes the element that
 * EnviMDFeHeaderCommand opens. It records no errors.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class EnviMDFeFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public EnviMDFeFooterCommand(string data) 
            : base(data)
        {
        }

        /// <summary>
        /// The data line goes to the base constructor, but this method never reads it, so it cannot
        /// fail on its input.
        /// </summary>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("</enviMDFe>");
        }
    }
}
