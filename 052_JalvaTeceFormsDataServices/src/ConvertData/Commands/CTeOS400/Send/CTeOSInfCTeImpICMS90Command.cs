/*
 * Emits an <ICMS90> element from one split record, reading positions 1 to 8 in this order: CST,
 * pRedBC through AddOptionalTag, vBC, pICMS, vICMS, vCred through AddOptionalTag, and the
 * vICMSDeson/cBenef group. Errors go to the engine as TransformErrors carrying the line number.
 * The finally block closes the element whatever happened.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMS90Command : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMS90Command(String data) : base(data) { }

        private static readonly int CST = 1;

        private static readonly int pRedBC = 2;

        private static readonly int vBC = 3;

        private static readonly int pICMS = 4;

        private static readonly int vICMS = 5;

        private static readonly int vCred = 6;

        private static readonly int vICMSDeson = 7;

        private static readonly int cBenef = 8;

        public void Execute(StringBuilder sb)
        {
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMS90>");
                AddTag("CST", strList[CST], sb, ConhecimentoImpICMS90, "<ICMS90>");
                // The value is indexed here, so even though it goes through AddOptionalTag the
                // record must still contain position 2. A record ending at index 1 throws on this
                // line and is reported as missing fields.
                AddOptionalTag("pRedBC", strList[pRedBC], sb);
                AddTag("vBC", strList[vBC], sb, ConhecimentoImpICMS90, "<ICMS90>");
                AddTag("pICMS", strList[pICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");
                AddTag("vICMS", strList[vICMS], sb, ConhecimentoImpICMS90, "<ICMS90>");
                // Position 6 must exist in the array for the same reason. Whatever text sits
                // there, including an empty field, is passed on to AddOptionalTag.
                AddOptionalTag("vCred", strList[vCred], sb);

                // Positions 7 and 8 are looked up by the helper from the array, so they are the
                // only fields this method does not index itself.
                AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMS20>",
                    new AbstractTransformToXml.Tag("vICMSDeson", strList, vICMSDeson, false),
                    new AbstractTransformToXml.Tag("cBenef", strList, cBenef, false));
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMS90>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Runs even when CST or vBC was the last tag written, leaving a closed, partial
                // element.
                sb.Append("</ICMS90>");
            }
        }
    }
}
