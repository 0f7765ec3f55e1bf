/*
 * Reads the integrarStatusFinal flag from field 1 of an adjustment line and writes it as a tag
 * under ajustar. The value is accepted only when the IsEqualsAny extension matches it against 0 or
 * 1. A rejected value, a missing field or an unexpected exception is each reported as a
 * TransformError carrying the line number, and nothing is appended for that line. Errors are
 * recorded rather than thrown, so the caller keeps running.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Ajuste
{
    public class MDFeAjusteIntegrarStatusFinalCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int _integrarStatusFinal = 1;

        public MDFeAjusteIntegrarStatusFinalCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                // Example: a field of 1 is written unchanged, while a value such as 2, if
                // IsEqualsAny reports no match, records an invalid-value error naming
                // integrarStatusFinal.
                if (split[_integrarStatusFinal].IsEqualsAny("0", "1"))
                    AddTag("integrarStatusFinal", split[_integrarStatusFinal], sb,
                        ManifestoAjusteIntegrarStatusFinal,
                        "<ajustar>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteIntegrarStatusFinal,
                        "<ajustar>", "integrarStatusFinal", "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteIntegrarStatusFinal,
                    "<ajustar>", "", "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteIntegrarStatusFinal,
                    "<ajustar>", "", "Erro não identificado",
                    e.Message));
            }
        }
    }
}
