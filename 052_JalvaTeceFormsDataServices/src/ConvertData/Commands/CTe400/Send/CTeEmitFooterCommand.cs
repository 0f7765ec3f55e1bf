/*
 * Finishes the emit element with the required CRT from column 6 and the optional ISUFEmit from
 * column 7. It then closes emit in finally, so the element opened by CTeEmitHeaderCommand is
 * balanced even after a failure. Errors are recorded under emit instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeEmitFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        private static readonly int CRT = 6;
        private static readonly int ISUFEmit = 7;
        #endregion

        public CTeEmitFooterCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                AddTag("CRT", campos[CRT], sb, ConhecimentoEmit, "<emit>");

                // This overload receives the whole array and the index, so column 7 is read inside
                // AddOptionalTag rather than at this line.
                AddOptionalTag("ISUFEmit", campos, ISUFEmit, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</emit>");
            }
        }
        #endregion
    }
}
