/*
 * Appends vTotTrib and infAdFisco, read from positions 1 and 2 of the first line of Data, through
 * AddOptionalTag and without any wrapper element. The tags therefore land inside whatever element
 * is open when this command runs. Errors are reported under the <imp> context with the line
 * number.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.IO;
    using System.Text;

    public class CTeOSInfCTeImpMiddleCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpMiddleCommand(String data) : base(data) { }

        private static readonly int vTotTrib = 1;

        private static readonly int infAdFisco = 2;

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                // If Data is empty, ReadLine returns null and Split throws before the try, so the
                // exception leaves Execute instead of becoming a TransformError.
                String strLine = sr.ReadLine();
                String[] strList = strLine.Split(Separator);

                try
                {
                    // With a two-field record, vTotTrib is written, then strList[2] throws, so
                    // infAdFisco is absent and a missing-fields error is recorded. Nothing was
                    // opened, so no closing tag is needed.
                    AddOptionalTag("vTotTrib", strList[vTotTrib], sb);
                    AddOptionalTag("infAdFisco", strList[infAdFisco], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpMiddle, "<imp>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpMiddle, "<imp>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
