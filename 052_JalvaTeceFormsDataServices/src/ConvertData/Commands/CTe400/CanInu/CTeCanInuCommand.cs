/*
 * Builds the cteCancInut element. It appends the opening tag, optionally rewrites the key's check
 * digit, then writes chCTe, xMotivoCanc and xMotivoInut. The check digit is computed by
 * DataServiceHelper and kept in the shared Engine.DigitVerifier. When
 * Engine.Parans.CalcDigitVerifier is set, that digit replaces or completes the key's last
 * character. The closing tag is not written here; CTeCanInuFooterCommand appends it, so that
 * command must follow this one.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.CanInu
{
    public class CTeCanInuCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based field positions. Field 4 is optional; the code checks the array length before
        /// reading it.
        /// </summary>
        private static readonly int chCTe = 2;
        private static readonly int xMotivoCanc = 3;
        private static readonly int xMotivoInut = 4;

        public CTeCanInuCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);

            // The opening tag is appended before the try, so it stays in the output even when a
            // later step fails.
            sb.Append("<cteCancInut>");

            try
            {
                // The digit is computed from the first 43 characters whether or not
                // CalcDigitVerifier is set. A key shorter than 43 characters makes Substring throw
                // ArgumentOutOfRangeException, which the general catch reports as "Erro não
                // identificado".
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(dataSplitted[chCTe].Substring(0, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    string chave = dataSplitted[chCTe];
                    // A 44-character key loses its last digit before the computed one is added,
                    // and a 43-character key just gets it appended. Both end at 44 characters;
                    // e.g. 43 digits plus digit D gives the same key as 44 digits whose last is
                    // replaced by D.
                    if (chave.Length == 44)
                        chave = chave.Remove(chave.Length - 1);

                    chave = chave + Engine.DigitVerifier;
                    dataSplitted[chCTe] = chave;
                }

                // The "CTe" prefix is added here, so the input field carries the bare key.
                AddTag("chCTe", "CTe" + dataSplitted[chCTe], sb, ConhecimentoCanInu, "<cteCancInut>");
                AddTag("xMotivoCanc", dataSplitted[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");

                // With five or more fields, an empty voiding reason falls back to the cancellation
                // reason. With fewer fields, the cancellation reason is always reused.
                if (dataSplitted.Length > xMotivoInut)
                {
                    AddTag("xMotivoInut", dataSplitted[xMotivoInut].Length > 0 ? dataSplitted[xMotivoInut] : dataSplitted[xMotivoCanc],
                        sb, ConhecimentoCanInu, "<cteCancInut>");
                }
                else
                {
                    AddTag("xMotivoInut", dataSplitted[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Tags appended before the failing read stay in sb. For example, a line with only
                // three fields keeps the opening tag and chCTe, and then lands here when
                // xMotivoCanc is read.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCanInu,
                    "<cteCancInut>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCanInu,
                    "<cteCancInut>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
