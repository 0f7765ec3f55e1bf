/*
 * Writes an ICMS60 XML element with four required children from fields 1 to 4, an optional vCred
 * from field 5, and an optional group of vICMSDeson and cBenef from fields 6 and 7. Everything
 * comes from the first line of Data, split on Separator, and is written in that order. The closing
 * tag is appended after the try block. Since both catches record the error and go on, the element
 * is closed in every case that reaches the try block.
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
    public class CTeImpIcmsICMS60Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS60Command(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                sb.Append("<ICMS60>");
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);

                try
                {
                    // CST and the three retained-tax values are required, in this order.
                    AddTag("CST", lineFields[CST], sb, ConhecimentoImpICMS60, "<ICMS60>");
                    AddTag("vBCSTRet", lineFields[vBCSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");
                    AddTag("vICMSSTRet", lineFields[vICMSSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");
                    AddTag("pICMSSTRet", lineFields[pICMSSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");
                    // Here the value is indexed before the call, so a line with fewer than six
                    // fields throws IndexOutOfRangeException. That exception is caught as "Falta
                    // Campos", and the group below is not written.
                    AddOptionalTag("vCred", lineFields[vCred], sb);
                    // As in the other ICMS commands, each Tag wraps the array and an index, so the
                    // group's own fields are not indexed here.
                    AddOptionalMandatoryTagGroup(
                        sb,
                        ConhecimentoImpICMS20,
                        "<ICMS60>",
                        new[]
                        {
                            new Tag("vICMSDeson", lineFields, vICMSDeson, false),
                            new Tag("cBenef",lineFields, cBenef, false)

                        }
                    );
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS60, "<ICMS60>", "", $"Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS60, "<ICMS60>", "", $"Problema não identificado", e.Message));
                }
                // This closes the element after any caught error as well as after success, because
                // neither catch rethrows.
                sb.Append("</ICMS60>");
            }
        }

        private static readonly int CST = 1;
        private static readonly int vBCSTRet = 2;
        private static readonly int vICMSSTRet = 3;
        private static readonly int pICMSSTRet = 4;
        /// <summary>
        /// vCred at 5 sits between the required fields and the optional group at 6 and 7.
        /// </summary>
        private static readonly int vCred = 5;
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;
    }
}
