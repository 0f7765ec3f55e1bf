/*
 * Builds one complete seg element: the required respSeg goes through AddTag with this element's
 * error code, then xSeg and nApol through AddOptionalTag, from positions 1 to 3. The finally block
 * always closes seg, so a missing field leaves a balanced element holding whatever was written
 * before the failure.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormSegCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormSegCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int respSeg = 1;
        private static readonly int xSeg = 2;
        private static readonly int nApol = 3;


        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                sb.Append("<seg>");
                // Example: a record of three parts (indices 0 to 2) writes respSeg and xSeg, then
                // lines[nApol] at index 3 throws, leaving seg with those two children plus a Falta
                // Campos error.
                AddTag("respSeg", lines[respSeg], sb, ConhecimentoInfCTeNormSeg, "<seg>");
                AddOptionalTag("xSeg", lines[xSeg], sb);
                AddOptionalTag("nApol", lines[nApol], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormSeg, "<seg>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormSeg, "<seg>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</seg>");
            }
        }
    }
}
