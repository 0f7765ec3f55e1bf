/*
 * Turns one separator-delimited text line into a gRed element with pRedAliq and pAliqEfet, and
 * appends it to the shared StringBuilder. Fields 1 and 2 of the split line go to AddTag under this
 * group's constant. An error from either field is recorded through Engine.CreateError with
 * NumberLine instead of stopping the conversion, and the closing tag is always appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgIBSMungRedCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is not read, so a complete line has at least three
        /// fields.
        /// </summary>
        private static readonly int pRedAliq = 1;
        private static readonly int pAliqEfet = 2;

        public NFeDetImpostogIBSCBSgIBSMungRedCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // The tag is written before splitting and parsing, so the finally block can pair
                // it with </gRed>.
                sb.Append("<gRed>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("pRedAliq", args[pRedAliq], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed, "<gRed>");
                    AddTag("pAliqEfet", args[pAliqEfet], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed, "<gRed>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line with only two fields writes pRedAliq, fails on args[2], and lands
                    // here.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed, "<gRed>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed, "<gRed>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This closes the element on success and after either catch, so the XML
                    // nesting stays balanced even when the content is partial.
                    sb.Append("</gRed>");
                }
            }
        }
    }
}
