/*
 * Writes the integrarStatusFinal tag of the ajustar block from one delimited line. The line is
 * split on the shared separator, and field 1 is accepted only when IsEqualsAny matches it against
 * "0" or "1". An accepted value goes to AddTag with the NotaAjusteIntegrarStatusFinal record and
 * the <ajustar> parent label. A value outside that set, a missing field 1 or any other failure
 * inside the try is recorded as a TransformError for this line on the engine.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Ajuste
{
    public class NFeAjusteIntegrarStatusFinalCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private static readonly int _integrarStatusFinal = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeAjusteIntegrarStatusFinalCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // For example, a value of "2" is not in the set, so it is reported as an invalid
                // value under the integrarStatusFinal field name and no tag is written.
                if (fields[_integrarStatusFinal].IsEqualsAny("0", "1"))
                {
                    this.AddTag("integrarStatusFinal", fields[_integrarStatusFinal], sb, AbstractTransformToXmlNFe400.NotaAjusteIntegrarStatusFinal, "<ajustar>");
                }
                else
                {
                    this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteIntegrarStatusFinal,
                        "<ajustar>",
                        "integrarStatusFinal",
                        "Campo com valor inválido"));
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                // Reached when the split yields only index 0, as with a line holding no separator.
                // The field name is left empty because the problem is the line's shape, not one
                // value.
                this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteIntegrarStatusFinal,
                        "<ajustar>",
                        string.Empty,
                        "Faltou campos necessários",
                        itor.Message));
            }
            catch (Exception ex)
            {
                // Catches everything else, including failures inside IsEqualsAny or AddTag, and
                // logs it as an unidentified error with the exception message attached.
                this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteIntegrarStatusFinal,
                        "<ajustar>",
                        string.Empty,
                        "Erro não identificado",
                        ex.Message));
            }
        }
    }
}
