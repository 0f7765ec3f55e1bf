/*
 * Writes the <ICMS20> group from the first line of its record: CST, pRedBC, vBC, pICMS and vICMS
 * at positions 1–5, all required through AddTag under ConhecimentoImpICMS20. Field failures are
 * recorded through Engine.CreateError and are not rethrown.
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
    public class CTeImpIcmsICMS20Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS20Command(string data) 
            : base(data)
        { }


        /// <summary>
        /// These are positions 1–5 in order, so a record needs six pieces (0–5) to reach vICMS.
        /// Here pRedBC sits before vBC, which shifts vBC to position 3, unlike ICMS00.
        /// </summary>
        private static readonly int CST = 1,
            pRedBC = 2,
            vBC = 3,
            pICMS = 4,
            vICMS = 5;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMS20>");

                string[] field = reader.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", field[CST], sb, ConhecimentoImpICMS20, "<ICMS20>");

                    AddTag("pRedBC", field[pRedBC], sb, ConhecimentoImpICMS20, "<ICMS20>");

                    AddTag("vBC", field[vBC], sb, ConhecimentoImpICMS20, "<ICMS20>");

                    AddTag("pICMS", field[pICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");

                    AddTag("vICMS", field[vICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Problema não identificado", ex.Message));
                }
                // This line follows the catch blocks rather than sitting in a finally. Because the
                // second catch handles every Exception, a field failure still reaches it and the
                // element is closed, unless CreateError itself throws.
                sb.Append("</ICMS20>");
            }
        }

    }
}
