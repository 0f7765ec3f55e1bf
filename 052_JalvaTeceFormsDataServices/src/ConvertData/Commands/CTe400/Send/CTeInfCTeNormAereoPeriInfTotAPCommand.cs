/*
 * Writes a complete infTotAP element from fields 1 and 2 of the first line of Data, qTotProd and
 * uniAP, both through AddTag. Unlike the header/footer pairs, this command both opens and closes
 * its element. The finally block keeps the XML balanced even when a field is missing or another
 * error is caught and recorded through Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoPeriInfTotAPCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int qTotProd = 1;
        private static readonly int uniAP = 2;

        public CTeInfCTeNormAereoPeriInfTotAPCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<infTotAP>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("qTotProd", lineSplit[qTotProd], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                    AddTag("uniAP", lineSplit[uniAP], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "", "Problema não identificado", error.Message));
                }
                finally
                {
                    // Runs after either catch, so a record with too few fields still yields a
                    // closed element. It may hold only qTotProd, or no children at all.
                    sb.Append("</infTotAP>");
                }
            }
        }
    }
}
