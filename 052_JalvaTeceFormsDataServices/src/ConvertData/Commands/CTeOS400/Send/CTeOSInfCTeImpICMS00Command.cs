/*
 * Turns one delimited record into an <ICMS00> element whose four child tags come from fixed
 * positions 1 to 4 of the split record; field 0 is never read. A missing field or any other
 * failure is reported to the engine as a TransformError tied to NumberLine instead of being
 * thrown. The element is closed in every case, so the surrounding XML keeps its nesting.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMS00Command : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMS00Command(String data) : base(data) { }

        private static readonly int CST = 1;

        private static readonly int vBC = 2;

        private static readonly int pICMS = 3;

        private static readonly int vICMS = 4;

        public void Execute(StringBuilder sb)
        {
            // Example: a five-field record has indexes 0 to 4 and every lookup succeeds. With only
            // three fields, CST and vBC are appended, then strList[3] throws and the error is
            // recorded as missing fields.
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMS00>");
                AddTag("CST", strList[CST], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("vBC", strList[vBC], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("pICMS", strList[pICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                AddTag("vICMS", strList[vICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Runs after either catch, so a failure leaves a closed but possibly partial
                // <ICMS00> in the builder.
                sb.Append("</ICMS00>");
            }
        }
    }
}
