/*
 * Builds a <gMonoPadrao> group from the first Separator-delimited line of Data. Six children are
 * written in fixed order: vBCMono, pAliqMonoUF, vIBSMonoUF, pAliqMonoMun, vIBSMonoMun and
 * vIBSMono, from positions 1 to 6. Each value goes to AddTag with the
 * NotaDetImpostogIBSMonoAdValoremgMonoPadrao context. Index errors and other exceptions are
 * recorded through Engine.CreateError rather than rethrown. The finally block closes the group
 * even after a failure.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand(string data) : base(data) { }

        #region Constantes
        /// <summary>
        /// Positions 1 to 6 are read and index 0 is skipped, so a complete line needs at least
        /// seven fields.
        /// </summary>
        private static readonly int vBCMono = 1;
        private static readonly int pAliqMonoUF = 2;
        private static readonly int vIBSMonoUF = 3;
        private static readonly int pAliqMonoMun = 4;
        private static readonly int vIBSMonoMun = 5;
        private static readonly int vIBSMono = 6;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                
                sb.Append("<gMonoPadrao>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    // With a line of five fields, the children for positions 1 to 4 are appended
                    // before line[5] throws. Those four children stay in the output, vIBSMonoMun
                    // and vIBSMono are absent, and a missing-fields error is logged.
                    AddTag("vBCMono", line[vBCMono], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                     AddTag("pAliqMonoUF", line[pAliqMonoUF], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                     AddTag("vIBSMonoUF", line[vIBSMonoUF], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                     AddTag("pAliqMonoMun", line[pAliqMonoMun], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                     AddTag("vIBSMonoMun", line[vIBSMonoMun], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                     AddTag("vIBSMono", line[vIBSMono], sb, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The error carries NumberLine and the group tag, so the report points to the
                    // source line and element that lacked data.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                     Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoPadrao>");
                }
            }
        }
    }
}
