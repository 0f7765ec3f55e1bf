/*
 * Emits one <fat> element holding the optional nFat, vOrig, vDesc and vLiq fields, taken from Data
 * split as a single record. Every field goes through AddOptionalTag, so none is passed error
 * context. Index errors and other failures are logged on Engine with ConhecimentoCobrFat under
 * <fat>, and the closing tag follows the handlers.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormCobrFatCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Four positions after index 0, so a complete record has five fields.
        /// </summary>
        private static readonly int nFat = 1;
        private static readonly int vOrig = 2;
        private static readonly int vDesc = 3;
        private static readonly int vLiq = 4;


        public CTeInfCTeNormCobrFatCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<fat>");
            // The whole of Data is split, with no line reading, and this happens before the try.
            var values = Data.Split(Separator);

            try
            {
                AddOptionalTag("nFat", values[nFat], sb);
                AddOptionalTag("vOrig", values[vOrig], sb);
                AddOptionalTag("vDesc", values[vDesc], sb);
                AddOptionalTag("vLiq", values[vLiq], sb);

            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with three fields (indices 0 to 2) writes nFat and vOrig, then
                // values[3] throws and is recorded here.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", "", "Problema não identificado", ex.Message));
            }


            // Runs after either handler, because both swallow the exception.
            sb.Append("</fat>");

        }
    }
}
