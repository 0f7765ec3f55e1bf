/*
 * Emits one <dup> element with the optional nDup, dVenc and vDup fields into the caller's
 * StringBuilder. Unlike the StringReader-based commands, it splits the whole of Data, so Data is
 * treated as a single record. Failures are logged on Engine with ConhecimentoCobrDup under <dup>,
 * and the closing tag follows the handlers.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormCobrDupCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Three positions after index 0, so a complete record has four fields.
        /// </summary>
        private static readonly int nDup = 1;
        private static readonly int dVenc = 2;
        private static readonly int vDup = 3;

        public CTeInfCTeNormCobrDupCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<dup>");
            // Splitting all of Data, not just its first line, means a null Data is never read
            // through a StringReader. The split still runs outside the try.
            var values = Data.Split(Separator);

            try
            {
                AddOptionalTag("nDup", values[nDup], sb);
                AddOptionalTag("dVenc", values[dVenc], sb);
                AddOptionalTag("vDup", values[vDup], sb);

            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with three fields writes nDup and dVenc, then values[3] throws and is
                // recorded here.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", "", "Problema não identificado", ex.Message));
            }


            // Runs after either handler, because both swallow the exception, so <dup> is closed
            // once the split succeeds.
            sb.Append("</dup>");

        }
    }
}
