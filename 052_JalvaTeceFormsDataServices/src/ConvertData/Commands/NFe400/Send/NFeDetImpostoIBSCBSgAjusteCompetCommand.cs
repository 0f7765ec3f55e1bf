/*
 * Turns one delimited text record into a <gAjusteCompet> XML group with competApur, vIBS and vCBS
 * child tags, appended to a StringBuilder shared with the other commands. Execute opens the
 * element, splits the first line of Data on the base class Separator, and hands each field to
 * AddTag by fixed position. A missing field or any other failure inside the try is reported
 * through Engine.CreateError instead of being thrown. Once the try is reached, the closing tag is
 * always appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgAjusteCompetCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgAjusteCompetCommand(string data) : base(data)
        {
        }

        #region Constantes
        /// <summary>
        /// These are positions in the split line. Index 0 is never read by this command.
        /// </summary>
        private static readonly int competApur = 1;
        private static readonly int vIBS = 2;
        private static readonly int vCBS = 3;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {

                sb.Append("<gAjusteCompet>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("competApur", line[competApur], sb, NotaDetImpostoIBSCBSgAjusteCompet, "<gAjusteCompet>");
                    AddTag("vIBS", line[vIBS], sb, NotaDetImpostoIBSCBSgAjusteCompet, "<gAjusteCompet>");
                    AddTag("vCBS", line[vCBS], sb, NotaDetImpostoIBSCBSgAjusteCompet, "<gAjusteCompet>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Any tags appended before the failing index stay in the builder, so the group
                    // may be partial but is still closed by the finally block.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgAjusteCompet, "<gAjusteCompet>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgAjusteCompet, "<gAjusteCompet>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gAjusteCompet>");
                }
            }
        }
    }
}
