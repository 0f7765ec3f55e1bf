/*
 * Writes an ICMS20 XML element with five required children from fields 1 to 5 of the first line of
 * Data, then an optional group of vICMSDeson and cBenef from fields 6 and 7. The group is built as
 * an array of Tag objects and handed to AddOptionalMandatoryTagGroup, which decides how the pair
 * is written. The closing tag is appended after the try block rather than in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.AbstractTransformToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMS20Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS20Command(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                sb.Append("<ICMS20>");
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);

                try
                {
                    AddTag("CST", lineFields[CST], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pRedBC", lineFields[pRedBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vBC", lineFields[vBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pICMS", lineFields[pICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vICMS", lineFields[vICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    // Each Tag gets the whole field array and its index, so a line that ends after
                    // field 5 does not fail here through indexing. What is written for the pair is
                    // decided inside AddOptionalMandatoryTagGroup.
                    AddOptionalMandatoryTagGroup(
                        sb,
                        ConhecimentoImpICMS20,
                        "<ICMS20>",
                        new[]
                        {
                            new Tag("vICMSDeson", lineFields, vICMSDeson, false),
                            new Tag("cBenef",lineFields, cBenef, false)
                            
                        }
                    );
                    }
                catch (IndexOutOfRangeException e)
                {
                    // Required fields missing from indexes 1 to 5 are reported here as "Falta
                    // Campos".
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", $"Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", $"Problema não identificado", e.Message));
                }
                // Both catch blocks swallow their exceptions, so control always reaches this line
                // and the element is closed without a finally block.
                sb.Append("</ICMS20>");
            }
        }

        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
        /// <summary>
        /// Positions of the two grouped fields; they follow the five required ones.
        /// </summary>
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;
    }
}
