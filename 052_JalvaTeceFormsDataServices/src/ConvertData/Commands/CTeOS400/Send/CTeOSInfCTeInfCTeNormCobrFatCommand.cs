/*
 * Maps positions 1 to 4 of one delimited record to nFat, vOrig, vDesc and vLiq, passing each to
 * AddOptionalTag in that order with no wrapping element of its own. A missing field is logged to
 * Engine as Falta Campos and any other exception as Problema não identificado, both against the
 * <fat> context.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormCobrFatCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormCobrFatCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int nFat = 1;
        private static readonly int vOrig = 2;
        private static readonly int vDesc = 3;
        private static readonly int vLiq = 4;

        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                AddOptionalTag("nFat", lines[nFat], sb);
                AddOptionalTag("vOrig", lines[vOrig], sb);
                AddOptionalTag("vDesc", lines[vDesc], sb);
                AddOptionalTag("vLiq", lines[vLiq], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Example: a record of four parts (indices 0 to 3) writes nFat, vOrig and vDesc,
                // then lines[vLiq] at index 4 throws and only this error marks the gap.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrFat, "<fat>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrFat, "<fat>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
