/*
 * Writes an ICMS00 XML element whose CST, vBC, pICMS and vICMS children come from fields 1 to 4 of
 * the first line of Data. The opening tag is appended before the line is read, and the closing tag
 * is appended in finally. Because of this, sb always holds a complete element pair, whatever
 * AddTag or the indexing does. Errors are passed to Engine.CreateError under the ICMS00 record
 * context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMS00Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS00Command(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                // The tag is appended before Data is read, unlike the gIB commands, which split
                // the line first.
                sb.Append("<ICMS00>");
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);

                try
                {
                    // All four fields are required. For example, a line split into four fields
                    // reaches index 4 for vICMS, which throws, so only CST, vBC and pICMS are
                    // written.
                    AddTag("CST", lineFields[CST], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    AddTag("vBC", lineFields[vBC], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    AddTag("pICMS", lineFields[pICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    AddTag("vICMS", lineFields[vICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A short line is recorded as "Falta Campos" along with the exception text,
                    // and processing goes on to the finally block.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", $"Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", $"Problema não identificado", e.Message));
                }
                finally
                {
                    // Closing in finally keeps ICMS00 paired with its opening tag after any of the
                    // caught errors.
                    sb.Append("</ICMS00>");
                }
            }
        }

        /// <summary>
        /// Column indexes in the split line; all four are passed to AddTag.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pICMS = 3;
        private static readonly int vICMS = 4;
    }
}
