/*
 * Writes an <infTribFed> element containing vPIS, vCOFINS, vIR, vINSS and vCSLL from positions 1
 * to 5. Each value goes through AddOptionalTag; none uses AddTag. Short records and other
 * exceptions are reported as TransformErrors with the line number, and the finally block closes
 * the element.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeimpInfTribFedCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeimpInfTribFedCommand(String data) : base(data) { }

        private static readonly int vPIS = 1;

        private static readonly int vCOFINS = 2;

        private static readonly int vIR = 3;

        private static readonly int vINSS = 4;

        private static readonly int vCSLL = 5;

        public void Execute(StringBuilder sb)
        {
            // Every tag uses AddOptionalTag, but the values are still indexed here, so the record
            // must have at least six fields. With four fields, vPIS, vCOFINS and vIR are written
            // and strList[4] throws.
            String[] strList = Data.Split(Separator);

            try
            {
                // The wrapper is written before any field is read, whatever AddOptionalTag then
                // does with the five values.
                sb.Append("<infTribFed>");
                AddOptionalTag("vPIS", strList[vPIS], sb);
                AddOptionalTag("vCOFINS", strList[vCOFINS], sb);
                AddOptionalTag("vIR", strList[vIR], sb);
                AddOptionalTag("vINSS", strList[vINSS], sb);
                AddOptionalTag("vCSLL", strList[vCSLL], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfTribFed, "<infTribFed>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfTribFed, "<infTribFed>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</infTribFed>");
            }
        }
    }
}
