/*
 * Builds one <fat> element from nFat, vOrig, vDesc and vLiq at fields 1 to 4, each written with
 * AddOptionalTag. Data is split as a whole string rather than line by line. Index errors and other
 * exceptions become TransformErrors against "<fat>".
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormCobrFatCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormCobrFatCommand(string data) : base(data) { }

        /// <summary>
        /// Field positions; a line with fewer than five parts stops at the first index past its
        /// end.
        /// </summary>
        private static readonly int nFat = 1;
        private static readonly int vOrig = 2;
        private static readonly int vDesc = 3;
        private static readonly int vLiq = 4;
        public void Execute(StringBuilder sb)
        {
            sb.Append("<fat>");
            string[] campos = Data.Split(Separator);
            try
            {
                AddOptionalTag("nFat", campos[nFat], sb);
                AddOptionalTag("vOrig", campos[vOrig], sb);
                AddOptionalTag("vDesc", campos[vDesc], sb);
                AddOptionalTag("vLiq", campos[vLiq], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrFat, "<fat>", "", "Problema não identificado", ex.Message));
            }
            // Closes the element whether the try finished or an error was logged.
            sb.Append("</fat>");
        }
    }
}
