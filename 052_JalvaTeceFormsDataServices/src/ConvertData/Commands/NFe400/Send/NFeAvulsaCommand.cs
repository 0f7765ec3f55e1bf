/*
 * Writes an avulsa element from the eleven fields at indexes 1 to 11 of a separated record.
 * Execute moves a StringReader past two lines but then splits the whole Data string, so the
 * reader's position does not decide which values are used. Required fields go through AddTag with
 * NotaAvulsa as the error context, and optional fields go through AddOptionalTag. Exceptions
 * become TransformError entries, and the closing tag is written in finally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAvulsaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAvulsaCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                strReader.ReadLine();
                strReader.ReadLine();

                sb.Append("<avulsa>");

                // The split is done on Data itself, not on what remains in strReader.
                string[] SN = Data.Split(Separator);

                try
                {
                    AddTag("CNPJ", SN[CNPJ], sb, NotaAvulsa, "<avulsa>");
                    AddTag("xOrgao", SN[xOrgao], sb, NotaAvulsa, "<avulsa>");
                    AddTag("matr", SN[matr], sb, NotaAvulsa, "<avulsa>");
                    AddTag("xAgente", SN[xAgente], sb, NotaAvulsa, "<avulsa>");
                    // These optional fields are indexed directly, unlike dPag below. A record too
                    // short to reach them raises IndexOutOfRangeException, which produces the
                    // missing-fields error, and the tags after them are skipped.
                    AddOptionalTag("fone", SN[fone], sb);
                    AddTag("UF", SN[UF], sb, NotaAvulsa, "<avulsa>");
                    AddOptionalTag("nDAR", SN[nDAR], sb);
                    AddOptionalTag("dEmi", SN[dEmi], sb);
                    AddOptionalTag("vDAR", SN[vDAR], sb);
                    AddTag("repEmi", SN[repEmi], sb, NotaAvulsa, "<avulsa>");
                    // dPag is passed as an array and an index, so this line does not index SN
                    // itself.
                    AddOptionalTag("dPag", SN, dPag, sb);
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaAvulsa, "<avulsa>", string.Empty, "Faltou campos necessários", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaAvulsa, "<avulsa>", string.Empty, "Erro não identificado", exception.Message));
                }
                finally
                {
                    // This runs even after a recorded error, so the avulsa element is always
                    // closed.
                    sb.Append("</avulsa>");
                }
            }
        }

        /// <summary>
        /// These are field positions in the split record; index 0 is not read by any tag.
        /// </summary>
        private static readonly int CNPJ = 1;
        private static readonly int xOrgao = 2;
        private static readonly int matr = 3;
        private static readonly int xAgente = 4;
        private static readonly int fone = 5;
        private static readonly int UF = 6;
        private static readonly int nDAR = 7;
        private static readonly int dEmi = 8;
        private static readonly int vDAR = 9;
        private static readonly int repEmi = 10;
        private static readonly int dPag = 11;
    }
}
