/*
 * Turns one delimited line into a cteCancInut block holding chCTe, xMotivoCanc and xMotivoInut
 * tags. It splits Data on Separator and opens the element. It then writes each tag through AddTag,
 * recomputing the key's check digit on the way when Engine.Parans.CalcDigitVerifier is set.
 * Missing fields and any other exception are reported through Engine.CreateError and not rethrown.
 * The element is left open, because the closing tag comes from CTeCanInuFooterCommand.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.CanInu
{
    public class CTeCanInuCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Private Fields

        /// <summary>
        /// Positions in the split line; fields 0 and 1 are not read here.
        /// </summary>
        private static readonly int chNFe = 2;
        private static readonly int xMotivoCanc = 3;
        private static readonly int xMotivoInut = 4;

        #endregion Private Fields

        #region Public Constructors

        public CTeCanInuCommand(string data) : base(data)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Execute(StringBuilder sb)
        {
            string[] lineSplit = Data.Split(Separator);

            // The opening tag is appended before the try block, so it stays in sb even when
            // reading the fields fails.
            sb.Append("<cteCancInut>");
            try
            {
                // The digit is computed from the first 43 characters of field 2 and stored on
                // Engine whether or not recalculation is enabled. A key shorter than 43 characters
                // makes Substring throw ArgumentOutOfRangeException, which reaches the general
                // handler and not the missing-fields one.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(lineSplit[chNFe].Substring(0, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    string chave = lineSplit[chNFe];
                    // The length is counted over digits only, but Remove cuts the raw string's
                    // last character. A 44-digit key loses its old digit and gets the computed
                    // one, so it stays at 44. A 43-digit key just gets the digit appended.
                    if (chave.OnlyNumerics().Length == 44)
                    {
                        chave = chave.Remove(chave.Length - 1);
                    }

                    chave += Engine.DigitVerifier;
                    lineSplit[chNFe] = chave;
                }

                // The tag value is the key prefixed with "CTe", using the key after any digit
                // replacement above.
                AddTag("chCTe", "CTe" + lineSplit[chNFe], sb, ConhecimentoCanInu, "<cteCancInut>");
                AddTag("xMotivoCanc", lineSplit[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");

                // With five or more fields an empty voiding reason falls back to the cancellation reason;
                // with fewer fields the cancellation reason is always reused.
                if (lineSplit.Length > xMotivoInut)
                {
                    AddTag("xMotivoInut", lineSplit[xMotivoInut].Length > 0 ? lineSplit[xMotivoInut] : lineSplit[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");
                }
                else
                {
                    AddTag("xMotivoInut", lineSplit[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // This is reached when field 2 or 3 is absent. Tags written before the failure
                // remain in sb.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanInu, "<cteCancInut>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanInu, "<cteCancInut>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion Public Methods
    }
}
