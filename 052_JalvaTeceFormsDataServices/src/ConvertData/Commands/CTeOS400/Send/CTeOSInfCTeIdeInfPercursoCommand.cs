/*
 * Writes one infPercurso element holding UFPer from field 1. The opening tag comes before the
 * field is read and the closing tag is appended in finally, so a line with no field 1 still yields
 * an empty, balanced element. The failure is reported through Engine.CreateError with NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeIdeInfPercursoCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        private static readonly int UFPer = 1;

        public CTeOSInfCTeIdeInfPercursoCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // Inside the try; "</infPercurso>" in finally is appended even if this line or the
                // read after it fails.
                sb.Append("<infPercurso>");
                // A line without a separator splits into one element, so field[1] throws here.
                AddTag("UFPer", field[UFPer], sb, ConhecimentoIdeInfPercurso, "<infPercurso>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeInfPercurso, "<infPercurso>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeInfPercurso, "<infPercurso>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</infPercurso>");
            }
        }
    }
}
