/*
 * Builds a gDif element with pDif and vDif from fields 1 and 2 of the line. It appends the same
 * XML tags as NFeDetImpostogIBSCBSgIBSMungDifCommand. Only the constant passed to AddTag and
 * TransformError differs, which lets error reports tell this gDif apart from the municipal one.
 * The closing tag is written in a finally block, so it appears even when a field is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgIBSUFgDifCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. A complete line needs three fields, and index 0 is ignored.
        /// </summary>
        private static readonly int pDif = 1;
        private static readonly int vDif = 2;

        public NFeDetImpostogIBSCBSgIBSUFgDifCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                sb.Append("<gDif>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // NotaDetImpostogIBSCBSgIBSUFgDif is the only thing that separates this output
                    // path from the municipal gDif command.
                    AddTag("pDif", args[pDif], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif, "<gDif>");
                    AddTag("vDif", args[vDif], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif, "<gDif>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif, "<gDif>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif, "<gDif>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This runs after success or either catch. A line with two fields yields a
                    // gDif holding only pDif, followed by this closing tag.
                    sb.Append("</gDif>");
                }
            }
        }
    }
}
