/*
 * Writes the required fluxo tag from column 2 of Data, then closes the <ferrov> element that
 * CTeInfCTeNormFerrovHeaderCommand opens. The close is in a finally block, so it is appended even
 * when the column is missing or AddTag throws. The failure is reported under ConhecimentoFerrov.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormFerrovFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column 2: columns 0 and 1 of this record are not read here, but the record still needs
        /// at least three fields.
        /// </summary>
        private static readonly int fluxo = 2;

        public CTeInfCTeNormFerrovFooterCommand(string data) : base(data)
        {
        }

        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            var readLine = Data.Split(Separator);
            try
            {
                AddTag("fluxo", readLine[fluxo], sb, ConhecimentoFerrov, "<ferrov>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrov, "<ferrov>", "",
                    "Falta Campos", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrov, "<ferrov>", "",
                    "Problema não identificado", exception.Message));
            }
            finally
            {
                sb.Append("</ferrov>");
            }
        }
    }
}
