/*
 * Builds a gMonoPadrao element with qBCMono, adRemIBS and vIBSMono, taken from fields 1 through 3
 * of the line. The opening tag is appended before the try and the closing tag in a finally block,
 * so the element always balances. Missing fields or other failures are logged through
 * Engine.CreateError with NumberLine instead of propagating. Any values written before a failure
 * stay in the output.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemgMonoPadraoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. A complete line needs four fields, and index 0 is not read.
        /// </summary>
        private static readonly int qBCMono = 1;
        private static readonly int adRemIBS = 2;
        private static readonly int vIBSMono = 3;

        public NFeDetImpostogIBSMonoAdRemgMonoPadraoCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                sb.Append("<gMonoPadrao>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // The values are written in this order. A three-field line writes qBCMono and
                    // adRemIBS, then args[3] throws, so vIBSMono is left out.
                    AddTag("qBCMono", args[qBCMono], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                    AddTag("adRemIBS", args[adRemIBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                    AddTag("vIBSMono", args[vIBSMono], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // This comes before the general catch, so a short line gets the missing-fields
                    // description.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This closes gMonoPadrao on every path after the opening tag.
                    sb.Append("</gMonoPadrao>");
                }
            }
        }
    }
}
