/*
 * Finishes the emit group by writing the required CRT tag and the optional ISUFEmit tag from
 * fields 6 and 7 of the record, then appending the closing emit tag in finally. It is the
 * counterpart of CTeEmitHeaderCommand, which opens emit, reads fields 1 to 5 and leaves the group
 * open.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeEmitFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Indices continue after the header's fields 1 to 5. CRT at index 6 is required, so a
        /// record with fewer than seven fields triggers the missing-field error.
        /// </summary>
        private static readonly int CRT = 6;
        private static readonly int ISUFEmit = 7;

        public CTeEmitFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("CRT", campos[CRT], sb, ConhecimentoEmit, "<emit>");
                // ISUFEmit uses the array-and-index overload, so its bounds are handled inside
                // AddOptionalTag rather than at this line.
                AddOptionalTag("ISUFEmit", campos, ISUFEmit, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Runs after errors too, so emit is closed whenever the header has opened it.
                sb.Append("</emit>");
            }
        }
    }
}
