/*
 * Writes an <ICMS45> element holding CST from position 1, plus the vICMSDeson/cBenef group from
 * positions 2 and 3 of the split record. Failures are reported to the engine rather than thrown,
 * and the finally block always appends the closing tag.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMS45Command : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMS45Command(String data) : base(data) { }

        private static readonly int CST = 1;
        private static readonly int vICMSDeson = 2;
        private static readonly int cBenef = 3;

        public void Execute(StringBuilder sb)
        {
            // Field 0 is skipped. No index above 1 is read directly in this method, so a two-field
            // record (indexes 0 and 1) does not fail here on indexing; positions 2 and 3 are
            // looked up by the group helper.
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMS45>");
                AddTag("CST", strList[CST], sb, ConhecimentoImpICMS45, "<ICMS45>");

                AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMS45>",
                    new AbstractTransformToXml.Tag("vICMSDeson", strList, vICMSDeson, false),
                    new AbstractTransformToXml.Tag("cBenef", strList, cBenef, false));
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Closing in finally keeps <ICMS45> balanced even when only the opening tag was
                // written before an exception.
                sb.Append("</ICMS45>");
            }
        }
    }
}
