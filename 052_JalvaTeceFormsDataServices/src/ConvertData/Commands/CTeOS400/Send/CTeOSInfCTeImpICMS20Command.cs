/*
 * Builds an <ICMS20> element from the first line of Data. Five tags are read directly from
 * positions 1 to 5, then the vICMSDeson and cBenef pair at positions 6 and 7 is handed to
 * AddOptionalMandatoryTagGroup as one group. Index failures and other exceptions raised inside the
 * try are reported to the engine with the line number. The closing tag is appended after the catch
 * blocks, so the element is closed whenever the exception was caught.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.IO;
    using System.Text;

    public class CTeOSInfCTeImpICMS20Command : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMS20Command(String data) : base(data) { }

        private static readonly int CST = 1;

        private static readonly int pRedBC = 2;

        private static readonly int vBC = 3;

        private static readonly int pICMS = 4;

        private static readonly int vICMS = 5;

        private static readonly int vICMSDeson = 6;

        private static readonly int cBenef = 7;

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<ICMS20>");
                // Only the first line of Data is used. If Data is empty, ReadLine returns null and
                // the Split below throws before the try is entered. In that case no TransformError
                // is recorded here, and the opening <ICMS20> already appended is never followed by
                // its closing tag.
                String strLine = sr.ReadLine();
                String[] strList = strLine.Split(Separator);

                try
                {
                    AddTag("CST", strList[CST], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pRedBC", strList[pRedBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vBC", strList[vBC], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("pICMS", strList[pICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");
                    AddTag("vICMS", strList[vICMS], sb, ConhecimentoImpICMS20, "<ICMS20>");

                    // The array and the indexes are passed instead of the values, so the lookups
                    // at positions 6 and 7 happen inside the helper rather than in this method.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMS20>", 
                        new AbstractTransformToXml.Tag("vICMSDeson", strList, vICMSDeson, false), 
                        new AbstractTransformToXml.Tag("cBenef", strList, cBenef, false));
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, "<ICMS20>", "", "Problema não identificado", e.Message));
                }
                // Not in a finally block, so this runs only when the try completed or one of the
                // two catches handled the exception.
                sb.Append("</ICMS20>");
            }
        }
    }
}
