/*
 * Turns one delimited record into the nDup, dVenc and vDup elements, passing each to
 * AddOptionalTag in that fixed order and writing into the shared builder with no wrapping element
 * of its own. Any exception is reported to Engine as a TransformError for NumberLine against the
 * <dup> context instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormCobrDupCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormCobrDupCommand(string data) : base(data)
        {
        }

        #region Constants

        /// <summary>
        /// Positions in the split record; position 0 is never read here.
        /// </summary>
        private static readonly int nDup = 1;
        private static readonly int dVenc = 2;
        private static readonly int vDup = 3;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                AddOptionalTag("nDup", lines[nDup], sb);
                AddOptionalTag("dVenc", lines[dVenc], sb);
                AddOptionalTag("vDup", lines[vDup], sb);

            }
            catch (IndexOutOfRangeException ex)
            {
                // With three parts (indices 0 to 2), nDup and dVenc have already been passed on
                // when lines[vDup] throws, so they stay in sb beside this error.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrDup, "<dup>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrDup, "<dup>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
