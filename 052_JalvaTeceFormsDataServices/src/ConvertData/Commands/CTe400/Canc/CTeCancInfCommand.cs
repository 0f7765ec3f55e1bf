/*
 * Writes the infCanc element of a cancellation. When Engine.Parans.CalcDigitVerifier is set, it
 * first rewrites the check digit of both the Id field and the chCTe field using DataServiceHelper.
 * It then writes the Id attribute and the tpAmb, xServ, chCTe, nProt and xJust children, but only
 * for lines that start with ConhecimentoCancInf. The finally block always appends "</infCanc>", on
 * success, on error, or when the prefix does not match. Engine.DigitVerifier is left holding the
 * digit of the chCTe key.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc
{
    public class CTeCancInfCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions of the six fields read from the split line.
        /// </summary>
        private static readonly int id = 1;
        private static readonly int tpAmb = 2;
        private static readonly int xServ = 3;
        private static readonly int chCTe = 4;
        private static readonly int nProt = 5;
        private static readonly int xJust = 6;

        public CTeCancInfCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dataSplitted = Data.Split(Separator);
            try
            {
                if (Engine.Parans.CalcDigitVerifier)
                {
                    string chave = dataSplitted[id];
                    // The "ID" prefix is stripped only for the digit calculation. The length test
                    // uses the stripped value, while the rewrite applies to the full field, so the
                    // prefix is kept. For example, "ID" plus 44 digits keeps "ID" plus 43 digits
                    // and gains the computed digit.
                    string id1 = chave.StartsWith("ID") ? chave.Substring(2) : chave;
                    Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(id1.Substring(0, 43));
                    if (id1.Length == 44)
                        chave = chave.Remove(chave.Length - 1);

                    chave = chave + Engine.DigitVerifier;
                    dataSplitted[id] = chave;
                    chave = dataSplitted[chCTe];
                    string id2 = chave.StartsWith("CTe") ? chave.Substring(3) : chave;
                    // The second calculation overwrites Engine.DigitVerifier, so after this block
                    // the shared value belongs to chCTe, not to Id.
                    Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(id2.Substring(0, 43));
                    if (id2.Length == 44)
                        chave = chave.Remove(chave.Length - 1);

                    chave = chave + Engine.DigitVerifier;
                    dataSplitted[chCTe] = chave;
                }

                // The same Data is checked against the record code. If it does not match, no
                // attribute or children are written, but the finally block still appends the
                // closing tag.
                if (Data.StartsWith(ConhecimentoCancInf))
                {
                    AddAttributes("infCanc", "Id", dataSplitted[id], sb, ConhecimentoCancInf);

                    AddTag("tpAmb", dataSplitted[tpAmb], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("xServ", dataSplitted[xServ], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("chCTe", dataSplitted[chCTe], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("nProt", dataSplitted[nProt], sb, ConhecimentoCancInf, "infCanc");
                    AddTag("xJust", dataSplitted[xJust], sb, ConhecimentoCancInf, "infCanc");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line with fewer than seven fields lands here after the children before the
                // missing field have been appended. The closing tag still follows from the finally
                // block.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCancInf,
                    "<infCanc>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCancInf,
                    "<infCanc>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
            finally
            {
                // Runs on every path, including the early returns of a caught exception, so the
                // closing tag is written exactly once per call.
                sb.Append("</infCanc>");
            }
        }
    }
}
