/*
 * Turns one separator-delimited text line into a gDif element with pDif and vDif, and appends it
 * to the shared StringBuilder. The line is split on the base-class separator, and fields 1 and 2
 * go to AddTag under this group's constant. Failures are reported through Engine.CreateError with
 * the current NumberLine rather than thrown, and the closing tag is written either way.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgIBSMungDifCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read, so a complete line needs at least
        /// three fields.
        /// </summary>
        private static readonly int pDif = 1;
        private static readonly int vDif = 2;

        public NFeDetImpostogIBSCBSgIBSMungDifCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // The opening tag is appended before the try, so the finally block always has a
                // matching element to close.
                sb.Append("<gDif>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("pDif", args[pDif], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif, "<gDif>");
                    AddTag("vDif", args[vDif], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif, "<gDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // This catch must come before the general Exception catch, so that a short
                    // line is reported with the missing-fields message.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif, "<gDif>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif, "<gDif>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This runs after either catch. With a two-field line, pDif is already
                    // written, args[2] throws, the error is logged, and </gDif> still follows.
                    sb.Append("</gDif>");
                }
            }
        }
    }
}
