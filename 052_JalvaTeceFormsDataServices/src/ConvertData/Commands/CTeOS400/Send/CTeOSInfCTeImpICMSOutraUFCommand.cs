/*
 * Converts a split record into an <ICMSOutraUF> element. CST comes from position 1 and
 * pRedBCOutraUF from position 2 through AddOptionalTag. vBCOutraUF, pICMSOutraUF and vICMSOutraUF
 * at positions 3 to 5 go through AddTag, and the vICMSDeson/cBenef group uses positions 6 and 7.
 * Exceptions become TransformErrors with the line number, and the element is closed in the finally
 * block.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMSOutraUFCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMSOutraUFCommand(String data) : base(data) { }

        private static readonly int CST = 1;

        private static readonly int pRedBCOutraUF = 2;

        private static readonly int vBCOutraUF = 3;

        private static readonly int pICMSOutraUF = 4;

        private static readonly int vICMSOutraUF = 5;

        private static readonly int vICMSDeson = 6;

        private static readonly int cBenef = 7;

        public void Execute(StringBuilder sb)
        {
            // Example: with six fields (indexes 0 to 5), every direct lookup succeeds and
            // positions 6 and 7 are left to the helper. With four fields, CST, pRedBCOutraUF and
            // vBCOutraUF are written before strList[4] throws.
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMSOutraUF>");
                AddTag("CST", strList[CST], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddOptionalTag("pRedBCOutraUF", strList[pRedBCOutraUF], sb);
                AddTag("vBCOutraUF", strList[vBCOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddTag("pICMSOutraUF", strList[pICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                AddTag("vICMSOutraUF", strList[vICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");

                // Positions 6 and 7 are read inside the helper from the array rather than indexed
                // here.
                AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMS20>",
                    new AbstractTransformToXml.Tag("vICMSDeson", strList, vICMSDeson, false),
                    new AbstractTransformToXml.Tag("cBenef", strList, cBenef, false));
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSOutraUF>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSOutraUF>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Appended whether or not an exception was caught, so a failure after some child
                // tags leaves a closed, partial element.
                sb.Append("</ICMSOutraUF>");
            }
        }
    }
}
