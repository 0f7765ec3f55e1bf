/*
 * Writes an ICMS45 XML element with a required CST from field 1 and an optional group of
 * vICMSDeson and cBenef from fields 2 and 3. The group is passed to AddOptionalMandatoryTagGroup
 * as Tag objects built over the whole field array. The closing tag is written in finally, and both
 * kinds of exception are recorded on Engine under the ICMS45 context.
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
    public class CTeImpIcmsICMS45Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS45Command(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                sb.Append("<ICMS45>");
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);

                try
                {
                    AddTag("CST", lineFields[CST], sb, ConhecimentoImpICMS45, "<ICMS45>");
                    // The group's Tag objects hold the array and index rather than the values, so
                    // a line that has only CST reaches the group call without an index error.
                    AddOptionalMandatoryTagGroup(
                            sb,
                            ConhecimentoImpICMS20,
                            "<ICMS45>",
                            new[]
                            {
                                new Tag("vICMSDeson", lineFields, vICMSDeson, false),
                                new Tag("cBenef",lineFields, cBenef, false)

                            }
                        );
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", $"Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", $"Problema não identificado", e.Message));
                }
                finally
                {
                    // Runs after either catch, so ICMS45 is always closed in sb.
                    sb.Append("</ICMS45>");
                }
            }
        }

        /// <summary>
        /// Field positions in the split line; only CST is required through AddTag.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vICMSDeson = 2;
        private static readonly int cBenef = 3;
    }
}
