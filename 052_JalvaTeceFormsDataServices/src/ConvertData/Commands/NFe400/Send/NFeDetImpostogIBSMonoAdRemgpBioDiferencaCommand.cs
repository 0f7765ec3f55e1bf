/*
 * Builds a <gpBioDiferenca> group with qBCBioComb and vIBSDiferenca, taken from positions 1 and 2
 * of the first Separator-delimited line of Data. It passes the
 * NotaDetImpostogIBSMonoAdRemgpBioDiferenca context to AddTag and TransformError. That context is
 * what separates it from NFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand, which writes the
 * same tags. Failures are logged through Engine.CreateError, and the finally block always closes
 * the group.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand(string data) : base(data) { }

        #region Constantes
        /// <summary>
        /// These are positions in the split line. Index 0 is not read.
        /// </summary>
        private static readonly int qBCBioComb = 1;
        private static readonly int vIBSDiferenca = 2;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                
                sb.Append("<gpBioDiferenca>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("qBCBioComb", line[qBCBioComb], sb, NotaDetImpostogIBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>");
                     // If vIBSDiferenca is absent, qBCBioComb has already been appended, so the
                     // output holds a one-child group plus an error entry.
                     AddTag("vIBSDiferenca", line[vIBSDiferenca], sb, NotaDetImpostogIBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                     Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gpBioDiferenca>");
                }
            }
        }
    }
}
