/*
 * Emits a complete <duto> element from one record, taken from columns 1 to 8. dIni and dFim are
 * required; vTar, classDuto, tpContratacao, codPontoEntrada, codPontoSaida and nContrato are
 * optional. Unlike the Aquav commands, it splits the whole Data string rather than only its first
 * line. Errors go to Engine.CreateError under ConhecimentoDuto, and the finally block always
 * appends </duto>.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormDutoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column indexes 1 to 8, in output order; index 0 is not read, so a full record has at
        /// least nine fields.
        /// </summary>
        private static readonly int vTar = 1;
        private static readonly int dIni = 2;
        private static readonly int dFim = 3;
        private static readonly int classDuto = 4;
        private static readonly int tpContratacao = 5;
        private static readonly int codPontoEntrada = 6;
        private static readonly int codPontoSaida = 7;
        private static readonly int nContrato = 8;
        

        public CTeInfCTeNormDutoCommand(string data) : base(data)
        {
        }
       
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<duto>");
            var readLine = Data.Split(Separator);
            try
            {
                // Optional tags still need their column to be present. A record of 6 fields
                // (indexes 0 to 5) writes up to tpContratacao, then fails at codPontoEntrada with
                // 'Falta Campos', and the earlier tags are kept.
                AddOptionalTag("vTar", readLine[vTar], sb);
                AddTag("dIni", readLine[dIni], sb, ConhecimentoDuto, "<duto>");
                AddTag("dFim", readLine[dFim], sb, ConhecimentoDuto, "<duto>");
                AddOptionalTag("classDuto", readLine[classDuto], sb);
                AddOptionalTag("tpContratacao", readLine[tpContratacao], sb);
                AddOptionalTag("codPontoEntrada", readLine[codPontoEntrada], sb);
                AddOptionalTag("codPontoSaida", readLine[codPontoSaida], sb);
                AddOptionalTag("nContrato", readLine[nContrato], sb);

            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDuto, "<duto>", "", "Falta Campos",
                    exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDuto, "<duto>", "",
                    "Problema não identificado", exception.Message));
            }
            finally
            {
                sb.Append("</duto>");
            }
        }
    }
}
