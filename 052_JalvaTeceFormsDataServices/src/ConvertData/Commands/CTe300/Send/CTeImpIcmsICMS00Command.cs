/*
 * Writes the <ICMS00> group from the first line of its record: CST, vBC, pICMS and vICMS at
 * positions 1–4, each required through AddTag under ConhecimentoImpICMS00. The opening tag is
 * appended before the record is split, and the closing tag is in a finally block. A field failure
 * inside the try therefore still ends with a closed element once the error is recorded.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Masc;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMS00Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS00Command(string data) 
            : base(data)
        { }



        /// <summary>
        /// Index 0 is not read, so a complete record needs five positions (0–4).
        /// </summary>
        private static readonly int CST = 1,
            vBC = 2,
            pICMS = 3,
            vICMS = 4;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMS00>");

                string[] field = reader.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", field[CST], sb, ConhecimentoImpICMS00, "<ICMS00>");

                    AddTag("vBC", field[vBC], sb, ConhecimentoImpICMS00, "<ICMS00>");

                    AddTag("pICMS", field[pICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");

                    AddTag("vICMS", field[vICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    // For example, a record split into four pieces (0–3) writes CST, vBC and
                    // pICMS, then fails on vICMS and is reported here as missing fields.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Falta Campos", ioorex.Message));

                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Problema não identificado", ex.Message));

                }
                finally
                {
                    sb.Append("</ICMS00>");
                }

            }
        }

    }
}
