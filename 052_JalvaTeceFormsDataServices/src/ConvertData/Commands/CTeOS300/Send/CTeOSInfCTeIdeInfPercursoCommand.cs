/*
 * Writes one infPercurso element holding UFPer from field 1 of a record split on Separator. The
 * start tag is appended inside the try before the field is read, and the end tag in the finally.
 * Each call therefore produces a balanced element, even when a short record is reported through
 * Engine.CreateError.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeIdeInfPercursoCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int UFPer = 1;

        public CTeOSInfCTeIdeInfPercursoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                sb.Append("<infPercurso>");
                AddTag("UFPer", campos[UFPer], sb, ConhecimentoIdeInfPercurso, "<infPercurso>");
            }
            catch (IndexOutOfRangeException err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeInfPercurso, "<infPercurso>", "",
                    "Falta Campos", err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeInfPercurso, "<infPercurso>", "",
                    "Problema não identificado", err.Message));
            }
            finally
            {
                // A record with no separator therefore yields an empty <infPercurso></infPercurso>
                // plus one missing-fields error.
                sb.Append("</infPercurso>");
            }
        }
    }
}
