/*
 * Turns field 1 of a delimited record into an integrarStatusFinal tag inside the ajustar block.
 * The value is written through AddTag only when it passes the IsEqualsAny check against "0" and
 * "1". Any other value, or a record too short to have field 1, records a TransformError on the
 * shared Engine, and nothing is appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Ajuste
{
    public class CTeAjusteIntegrarStatusFinalCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the flag in the split record; field 0 is not read.
        /// </summary>
        private static readonly int _integrarStatusFinal = 1;

        public CTeAjusteIntegrarStatusFinalCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);

            try
            {
                // A value such as "2" or an empty field fails this check and logs "Campo com valor
                // inválido" for integrarStatusFinal.
                if (c[_integrarStatusFinal].IsEqualsAny("0", "1"))
                    AddTag("integrarStatusFinal", c[_integrarStatusFinal], sb, ConhecimentoAjusteIntegrarStatusFinal, "<ajustar>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteIntegrarStatusFinal, "<ajustar>", "integrarStatusFinal", "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with only one field throws on c[1] and is reported as missing fields.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteIntegrarStatusFinal, "<ajustar>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteIntegrarStatusFinal, "<ajustar>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
