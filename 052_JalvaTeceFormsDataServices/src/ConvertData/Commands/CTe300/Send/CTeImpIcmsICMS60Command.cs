/*
 * Writes the <ICMS60> group from the record's first line. CST, vBCSTRet, vICMSSTRet and pICMSSTRet
 * are required through AddTag, and vCred at position 5 goes through AddOptionalTag. Errors are
 * recorded under ConhecimentoImpICMS60, and the closing tag is appended after the catch blocks.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Masc;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMS60Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS60Command(string data) 
            : base(data)
        { }


        private static readonly int CST = 1,
            vBCSTRet = 2,
            vICMSSTRet = 3,
            pICMSSTRet = 4,
            vCred = 5;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMS60>");

                string[] field = reader.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", field[CST], sb, ConhecimentoImpICMS60, "<ICMS60>");

                    AddTag("vBCSTRet", field[vBCSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");

                    AddTag("vICMSSTRet", field[vICMSSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");

                    AddTag("pICMSSTRet", field[pICMSSTRet], sb, ConhecimentoImpICMS60, "<ICMS60>");

                    // field[vCred] is indexed before AddOptionalTag runs, so the record needs six
                    // positions (0–5) even for this optional tag. With only five positions, the
                    // four required tags are written and then the IndexOutOfRangeException handler
                    // reports missing fields.
                    AddOptionalTag("vCred", field[vCred], sb);
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS60, "<ICMS60>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS60, "<ICMS60>", "", "Problema não identificado", ex.Message));

                }
                // This line is reached after either catch, so the element is also closed after a
                // field failure.
                sb.Append("</ICMS60>");

            }
        }

    }
}
