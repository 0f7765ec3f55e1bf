/*
 * Builds a gMonoReten element with qBCMonoReten, adRemIBSReten and vIBSMonoReten, taken from
 * fields 1 through 3 of the line. Its structure matches the gMonoPadrao command: open the tag,
 * split, add the values in order, log any exception through Engine.CreateError with NumberLine,
 * and close the tag in a finally block. A short line therefore yields a closed element holding
 * only the fields that came before the missing one.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemgMonoRetenCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. A complete line has at least four fields, and index 0 is
        /// not read.
        /// </summary>
        private static readonly int qBCMonoReten = 1;
        private static readonly int adRemIBSReten = 2;
        private static readonly int vIBSMonoReten = 3;

        public NFeDetImpostogIBSMonoAdRemgMonoRetenCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                sb.Append("<gMonoReten>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // These values are added in a fixed order. With only two fields, qBCMonoReten
                    // is written and args[2] throws.
                    AddTag("qBCMonoReten", args[qBCMonoReten], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten, "<gMonoReten>");
                    AddTag("adRemIBSReten", args[adRemIBSReten], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten, "<gMonoReten>");
                    AddTag("vIBSMonoReten", args[vIBSMonoReten], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten, "<gMonoReten>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // This handles lines with fewer than four fields. It must stay ahead of the
                    // general Exception catch.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten, "<gMonoReten>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten, "<gMonoReten>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This closes gMonoReten on every path, keeping the enclosing XML well formed
                    // after an error.
                    sb.Append("</gMonoReten>");
                }
            }
        }
    }
}
