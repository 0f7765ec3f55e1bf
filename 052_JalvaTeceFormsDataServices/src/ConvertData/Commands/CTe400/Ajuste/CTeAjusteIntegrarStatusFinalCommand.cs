/*
 * Writes the integrarStatusFinal flag inside the ajustar block. The line is split on Separator,
 * and field 1 is accepted only when IsEqualsAny matches it against "0" or "1". An accepted value
 * goes to AddTag with "<ajustar>" as parent. Any other value, a missing field or an unexpected
 * exception is recorded through Engine.CreateError under ConhecimentoAjusteIntegrarStatusFinal,
 * and nothing is appended.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Ajuste
{
    public class CTeAjusteIntegrarStatusFinalCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based index of the flag in the split line.
        /// </summary>
        private static readonly int _integrarStatusFinal = 1;

        public CTeAjusteIntegrarStatusFinalCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            try
            {
                // The flag is not normalized, so values such as "true" or "2" are reported as
                // "Campo com valor inválido" instead of being converted.
                if (dataSplitted[_integrarStatusFinal].IsEqualsAny("0", "1"))
                {
                    AddTag("integrarStatusFinal", dataSplitted[_integrarStatusFinal], sb,
                        ConhecimentoAjusteIntegrarStatusFinal, "<ajustar>");
                }
                else
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteIntegrarStatusFinal,
                        "<ajustar>",
                        "integrarStatusFinal", "Campo com valor inválido"));
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Hit when the line has only field 0, for example a record code with no separator
                // after it.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAjusteIntegrarStatusFinal,
                    "<ajustar>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoAjusteIntegrarStatusFinal,
                    "<ajustar>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
