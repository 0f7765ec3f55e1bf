/*
 * Builds a <gCredPresIBSZFM> group from the first Separator-delimited line of Data, writing
 * competApur, tpCredPresIBSZFM and vCredPresIBSZFM through AddTag from positions 1 to 3. Errors
 * inside the try are recorded with Engine.CreateError against NumberLine and the
 * NotaDetImpostoIBSCBSgCredPresIBSZFM context rather than rethrown. The finally block keeps the
 * element closed whatever happens to the child tags.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgCredPresIBSZFMCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgCredPresIBSZFMCommand(string data) : base(data)
        {
        }

        #region Constantes
        /// <summary>
        /// These are positions in the split line. Index 0 is not read, so a complete line has at
        /// least four fields.
        /// </summary>
        private static readonly int competApur = 1;
        private static readonly int tpCredPresIBSZFM = 2;
        private static readonly int vCredPresIBSZFM = 3;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {

                sb.Append("<gCredPresIBSZFM>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    // If the line splits into only three fields (indices 0 to 2), competApur and
                    // tpCredPresIBSZFM are written, and line[3] throws IndexOutOfRangeException.
                    // That exception is logged as missing fields, and the partial group is still
                    // closed by the finally block.
                    AddTag("competApur", line[competApur], sb, NotaDetImpostoIBSCBSgCredPresIBSZFM, "<gCredPresIBSZFM>");
                    AddTag("tpCredPresIBSZFM", line[tpCredPresIBSZFM], sb, NotaDetImpostoIBSCBSgCredPresIBSZFM, "<gCredPresIBSZFM>");
                    AddTag("vCredPresIBSZFM", line[vCredPresIBSZFM], sb, NotaDetImpostoIBSCBSgCredPresIBSZFM, "<gCredPresIBSZFM>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgCredPresIBSZFM, "<gCredPresIBSZFM>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgCredPresIBSZFM, "<gCredPresIBSZFM>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gCredPresIBSZFM>");
                }
            }
        }
    }
}
