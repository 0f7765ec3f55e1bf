/*
 * Wraps a single chCTe value, taken from position 1 of the first line of Data, in an infCteComp
 * element. A missing field or any other exception raised inside the try is reported to the engine
 * with the line number. The closing tag is appended after the catches.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.IO;
    using System.Text;

    public class CTeOSInfCTeInfCTeCompCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeCompCommand(String data) : base(data) { }

        private static readonly int chCTe = 1;

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<infCteComp>");
                // Lines after the first are ignored. An empty Data makes ReadLine return null, so
                // Split throws outside the try after the opening tag has already been written.
                String strLine = sr.ReadLine();
                String[] strList = strLine.Split(Separator);

                try
                {
                    AddTag("chCTe", strList[chCTe], sb, ConhecimentoInfCteComp, "<infCTeComp>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteComp, "<infCTeComp>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteComp, "<infCTeComp>", "", "Problema não identificado", e.Message));
                }
                // Reached after either catch, so a record holding only field 0 still yields an
                // opened and closed infCteComp with no chCTe inside, because strList[1] throws
                // before AddTag is called.
                sb.Append("</infCteComp>");
            }
        }
    }
}
