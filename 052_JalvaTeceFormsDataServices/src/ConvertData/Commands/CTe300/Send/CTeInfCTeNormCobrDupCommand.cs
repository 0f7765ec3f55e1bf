/*
 * Builds one <dup> element from nDup, dVenc and vDup at fields 1 to 3, all through AddOptionalTag.
 * The whole Data string is split directly, without a StringReader, so any line breaks in Data stay
 * inside the fields.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormCobrDupCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormCobrDupCommand(string data) : base(data) { }

        /// <summary>
        /// Field positions; index 0 is not read, so a line needs at least four parts.
        /// </summary>
        private static readonly int nDup = 1;
        private static readonly int dVenc = 2;
        private static readonly int vDup = 3;
        public void Execute(StringBuilder sb)
        {
            sb.Append("<dup>");
            string[] campos = Data.Split(Separator);
            try
            {
                AddOptionalTag("nDup", campos[nDup], sb);
                AddOptionalTag("dVenc", campos[dVenc], sb);
                AddOptionalTag("vDup", campos[vDup], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCobrDup, "<dup>", "", "Problema não identificado", ex.Message));
            }
            // Written after success or after either catch, closing the element even when fields
            // were missing.
            sb.Append("</dup>");
        }
    }
}
