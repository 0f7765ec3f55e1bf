/*
 * Opens a <peri> element and fills it with two required tags taken from the first line of the
 * record data. The element is left open for a separate footer command to close. Index and other
 * exceptions are reported to the engine under the peri constant with location "<peri>", and
 * Execute then returns normally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAereoPeriHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 nONU = 1;

        private static readonly Int32 qTotEmb = 2;

        public CTeInfCTeNormAereoPeriHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<peri>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("nONU", fields[nONU], sb, ConhecimentoAereoPeri, "<peri>");
                    // Suppose the line splits into only two fields. nONU is written, then
                    // fields[2] throws IndexOutOfRangeException, the handler records "Falta
                    // Campos", and <peri> holds just nONU.
                    AddTag("qTotEmb", fields[qTotEmb], sb, ConhecimentoAereoPeri, "<peri>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoPeri, "<peri>", "",
                            "Problema não identificado", e.Message));
                }
            }
        }

        #endregion
    }
}
