/*
 * Builds a <gpBioDiferenca> group with qBCBioComb and vIBSDiferenca, taken from positions 1 and 2
 * of the first Separator-delimited line of Data. It matches the gIBSMonoAdRem variant in layout
 * but passes the NotaDetImpostogIBSMonoAdValoremgpBioDiferenca context, so errors and tags are
 * attributed to the ad valorem group. Failures go to Engine.CreateError, and the finally block
 * always closes the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand(string data) : base(data) { }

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
                    AddTag("qBCBioComb", line[qBCBioComb], sb, NotaDetImpostogIBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>");
                     // If the line has two fields, qBCBioComb is appended and line[2] throws. That
                     // exception is logged as missing fields, and the group closes with one child.
                     AddTag("vIBSDiferenca", line[vIBSDiferenca], sb, NotaDetImpostogIBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                     Engine.CreateError(new TransformError(NumberLine, NotaDetImpostogIBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gpBioDiferenca>");
                }
            }
        }
    }
}
