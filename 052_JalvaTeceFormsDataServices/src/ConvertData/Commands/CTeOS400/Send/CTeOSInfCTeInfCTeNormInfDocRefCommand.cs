/*
 * Builds one self-contained infDocRef element: required nDoc and dEmi go through AddTag with this
 * element's error code, while serie, subserie and vDoc go through AddOptionalTag, all in the fixed
 * order of positions 1 to 5. The closing tag is appended in finally, so the element is closed even
 * when a field is missing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfDocRefCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfDocRefCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int nDoc = 1;
        private static readonly int serie = 2;
        private static readonly int subserie = 3;
        private static readonly int dEmi = 4;
        private static readonly int vDoc = 5;

        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                sb.Append("<infDocRef>");
                AddTag("nDoc", lines[nDoc], sb, ConhecimentoInfCTeNormInfDocRef, "<infDocRef>");
                AddOptionalTag("serie", lines[serie], sb);
                AddOptionalTag("subserie", lines[subserie], sb);
                // Example: with four parts (indices 0 to 3), nDoc, serie and subserie are written,
                // lines[dEmi] throws, and the output is infDocRef holding those three children
                // plus the closing tag, with a Falta Campos error logged.
                AddTag("dEmi", lines[dEmi], sb, ConhecimentoInfCTeNormInfDocRef, "<infDocRef>");
                AddOptionalTag("vDoc", lines[vDoc], sb);


            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfDocRef, "<infDocRef>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfDocRef, "<infDocRef>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infDocRef>");
            }
        }
    }
}
