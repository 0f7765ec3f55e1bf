/*
 * Opens the peri element and writes nONU and qTotEmb from fields 1 and 2 of the first line of
 * Data, split on Separator. Both go through AddTag with the ConhecimentoAereoPeri constant and the
 * "<peri>" parent tag. The element is left open, so the peri footer command has to follow to close
 * it.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoPeriHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int nONU = 1;
        private static readonly int qTotEmb = 2;

        public CTeInfCTeNormAereoPeriHeaderCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<peri>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    // If the line has only two fields, nONU is written and reading qTotEmb at
                    // index 2 throws. The error is then recorded as "Falta Campos", but the
                    // opening tag and nONU stay in sb.
                    AddTag("nONU", lineSplit[nONU], sb, ConhecimentoAereoPeri, "<peri>");
                    AddTag("qTotEmb", lineSplit[qTotEmb], sb, ConhecimentoAereoPeri, "<peri>");
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "", "Problema não identificado", error.Message));
                }
            }
        }
    }
}
