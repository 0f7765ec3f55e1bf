/*
 * Writes the contents of the infCanc element from one delimited record. These are the Id attribute
 * and the tpAmb, xServ, chCTe, nProt and xJust tags. When CalcDigitVerifier is set, the check
 * digits of the Id and of chCTe are first recomputed in the split array. The end tag is appended
 * in a finally block, so it appears whether the fields were written, the record prefix did not
 * match, or an error was recorded on Engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc
{
    public class CTeCancInfCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes into the split record; field 0 is not read.
        /// </summary>
        private static readonly int id = 1;
        private static readonly int tpAmb = 2;
        private static readonly int xServ = 3;
        private static readonly int chCTe = 4;
        private static readonly int nProt = 5;
        private static readonly int xJust = 6;

        public CTeCancInfCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);
            try
            {
                // Without this flag, both keys are written exactly as received.
                if (Engine.Parans.CalcDigitVerifier)
                {
                    var z2 = c[id];
                    // The "ID" prefix is removed only for the digit calculation; z2 keeps it so
                    // the prefix survives in the output.
                    var z = z2.StartsWith("ID") ? z2.Substring(2) : z2;

                    // Computed from the first 43 key characters; a key shorter than that throws
                    // and is logged as "Erro não identificado".
                    Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(z.Substring(0, 43));

                    // Worked case: "ID" plus 44 characters drops its last character and gains the
                    // new digit, so it stays "ID" plus 44. A 43-character key simply gains the
                    // digit.
                    if (z.Length == 44)
                    {
                        z2 = z2.Remove(z2.Length - 1);
                    }

                    z2 += Engine.DigitVerifier;

                    c[id] = z2;

                    // The same steps applied to chCTe with its "CTe" prefix. Engine.DigitVerifier
                    // ends up holding this second digit.
                    z2 = c[chCTe];
                    z = z2.StartsWith("CTe") ? z2.Substring(3) : z2;

                    Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(z.Substring(0, 43));

                    if (z.Length == 44)
                    {
                        z2 = z2.Remove(z2.Length - 1);
                    }

                    z2 += Engine.DigitVerifier;

                    c[chCTe] = z2;
                }

                // Tags are added only when the raw record starts with the ConhecimentoCancInf
                // marker. Otherwise only the end tag is appended.
                if (Data.StartsWith(ConhecimentoCancInf))
                {
                    AddAttributes("infCanc", "Id", c[id], sb, ConhecimentoCancInf);
                    AddTag("tpAmb", c[tpAmb], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("xServ", c[xServ], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("chCTe", c[chCTe], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("nProt", c[nProt], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("xJust", c[xJust], sb, ConhecimentoCancInf, "infCanc");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCancInf, "<infCanc>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCancInf, "<infCanc>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                // Runs on every path, including after a caught exception.
                sb.Append("</infCanc>");
            }
        }
    }
}
