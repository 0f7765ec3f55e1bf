/*
 * Builds the <ICMS90> XML element from one separated text record and appends it to the caller's
 * StringBuilder. CST, vBC, pICMS and vICMS go through AddTag with ConhecimentoImpICMS90 as
 * context. pRedBC and vCred go through AddOptionalTag. The last two fields are passed together to
 * AddOptionalMandatoryTagGroup. Index errors and other failures in the try become TransformErrors
 * on Engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMS90Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
        private static readonly int vCred = 6;

        /// <summary>
        /// vICMSDeson and cBenef take the last two positions, so a complete record has nine fields.
        /// </summary>
        private static readonly int vICMSDeson = 7;
        private static readonly int cBenef = 8;


        public CTeImpIcmsICMS90Command(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // The opening tag is appended before the split, which sits outside the try. If
                // reading or splitting throws, sb already holds <ICMS90>.
                sb.Append("<ICMS90>");
                var values = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CST", values[CST], sb, ConhecimentoImpICMS90, "<ICMS90>");
                    // pRedBC is optional, so AddOptionalTag receives only the name, the value and
                    // the builder.
                    AddOptionalTag("pRedBC", values[pRedBC], sb);

                    AddTag("vBC", values[vBC], sb, ConhecimentoImpICMS90, "<ICMS90>");
                    AddTag("pICMS", values[pICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");
                    AddTag("vICMS", values[vICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");

                    AddOptionalTag("vCred", values[vCred], sb);
                    // Each Tag gets the whole values array plus an index rather than a single
                    // value, and both are handed over as one group.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMS90>", new Tag("vICMSDeson", values, vICMSDeson, false), new Tag("cBenef", values, cBenef, false));
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A record with five fields (indices 0 to 4) writes CST, pRedBC, vBC and
                    // pICMS. values[5] then throws and lands here.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Closing tag in finally, matching the opening tag appended before the try.
                    sb.Append("</ICMS90>");
                }
            }
        }
    }
}
