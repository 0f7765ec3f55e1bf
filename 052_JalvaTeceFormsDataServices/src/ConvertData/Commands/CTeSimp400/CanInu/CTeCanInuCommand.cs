/*
 * Builds a complete cteCancInut element from one delimited record. The element holds the key, a
 * cancellation reason and an inutilization reason. The start tag is appended before any field is
 * read, so it is present even when the record fails. The matching end tag comes from
 * CTeCanInuFooterCommand. Errors are recorded on the shared Engine with NumberLine and are not
 * rethrown. Tags appended before a failure stay in sb.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.CanInu
{
    public class CTeCanInuCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field indexes in the split record; fields 0 and 1 are not read.
        /// </summary>
        private static readonly int chNFe = 2;
        private static readonly int xMotivoCanc = 3;
        private static readonly int xMotivoInut = 4;

        public CTeCanInuCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);

            // Written outside the try so that the footer's end tag always has an opening to match.
            sb.Append("<cteCancInut>");
            try
            {
                //chCTe
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(c[chNFe].Substring(0, 43));
                // When set, the key's last character is replaced by the computed digit.
                if (Engine.Parans.CalcDigitVerifier)
                {
                    var z = c[chNFe];
                    // A 44-character key loses its last character before the digit is appended, so
                    // it stays at 44. A 43-character key just gains the digit and becomes 44.
                    if (z.Length == 44)
                    {
                        z = z.Remove(z.Length - 1);
                    }

                    z += Engine.DigitVerifier;

                    c[chNFe] = z;
                }
                // The key is written with a "CTe" prefix, e.g. 44 digits become "CTe" followed by
                // those digits.
                AddTag("chCTe", $"CTe{ c[chNFe] }", sb, ConhecimentoCanInu, "<cteCancInut>");

                //xMotivoCanc
                AddTag("xMotivoCanc", c[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");

                //xMotivoInut
                if (c.Length == 5)
                {
                    AddTag("xMotivoInut", c[xMotivoInut].Length > 0 ? c[xMotivoInut] : c[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");
                }
                else
                {
                    // Records with four fields, or with six or more, always reuse the cancellation
                    // reason in field 3.
                    AddTag("xMotivoInut", c[xMotivoCanc], sb, ConhecimentoCanInu, "<cteCancInut>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanInu, "<cteCancInut>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCanInu, "<cteCancInut>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
