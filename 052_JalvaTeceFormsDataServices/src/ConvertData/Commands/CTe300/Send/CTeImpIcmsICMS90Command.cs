/*
 * Writes the <ICMS90> group from the record's first line. CST, vBC, pICMS and vICMS are required
 * through AddTag under ConhecimentoImpICMS90, while pRedBC and vCred go through AddOptionalTag.
 * The closing tag is in a finally block, so a failing field still ends with a closed element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Masc;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMS90Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS90Command(string data) 
            : base(data)
        { }


        /// <summary>
        /// This is the ICMS20 layout with vCred added at position 6, so a full record splits into
        /// seven pieces (0–6).
        /// </summary>
        private static readonly int CST = 1,
            pRedBC = 2,
            vBC = 3,
            pICMS = 4,
            vICMS = 5,
            vCred = 6;


        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMS90>");

                string[] field = reader.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", field[CST], sb, ConhecimentoImpICMS90, "<ICMS90>");

                    // Although pRedBC is optional, position 2 must exist because the index is read
                    // before the call. The same holds for position 6 and vCred: a record with six
                    // pieces writes up through vICMS and then reports missing fields.
                    AddOptionalTag("pRedBC", field[pRedBC], sb);

                    AddTag("vBC", field[vBC], sb, ConhecimentoImpICMS90, "<ICMS90>");

                    AddTag("pICMS", field[pICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");

                    AddTag("vICMS", field[vICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");

                    AddOptionalTag("vCred", field[vCred], sb);

                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Problema não identificado", ex.Message));

                }
                finally
                {
                    sb.Append("</ICMS90>");
                }
            }
        }
    }
}
