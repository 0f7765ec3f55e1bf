/*
 * Builds the II element from the first line of Data. It writes vBC, vDespAdu, vII and vIOF from
 * columns 1 to 4, each through AddTag with NotaDetImpostoII as the error context. A record with
 * fewer than five columns stops at the first missing one, is reported as a missing-fields
 * TransformError, and still gets its closing tag from finally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIiCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Columns 1 to 4 match the order in which the tags are written; column 0 is never read.
        /// </summary>
        private static readonly int vBC = 1;
        private static readonly int vDespAdu = 2;
        private static readonly int vII = 3;
        private static readonly int vIOF = 4;

        public NFeDetImpostoIiCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<II>");

                var line = reader.ReadLine();
                // A null line from empty Data makes Split throw before try, leaving II unclosed.
                var value = line.Split(Separator);

                try
                {
                    AddTag("vBC", value[vBC], sb, NotaDetImpostoII, "<II>");
                    AddTag("vDespAdu", value[vDespAdu], sb, NotaDetImpostoII, "<II>");
                    // Valor do Imposto de Importação
                    AddTag("vII", value[vII], sb, NotaDetImpostoII, "<II>");
                    // Valor do Imposto sobre Operações Financeiras
                    AddTag("vIOF", value[vIOF], sb, NotaDetImpostoII, "<II>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Tags written before the missing column remain in the output, ahead of the
                    // closing tag.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoII, "<II>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoII, "<II>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</II>");
                }
            }
        }
    }
}
