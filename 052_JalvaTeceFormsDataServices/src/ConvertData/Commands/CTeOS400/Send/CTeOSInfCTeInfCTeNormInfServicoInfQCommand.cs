/*
 * Writes one complete infQ element holding qCarga from field 1. The opening tag is appended before
 * the field is read and the closing tag in finally, so the element is always balanced; a record
 * with fewer than two parts yields an empty infQ element plus a Falta Campos error.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfServicoInfQCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfServicoInfQCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int qCarga = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                sb.Append("<infQ>");
                // The value is passed to AddTag as read, with infQ's own error code and context.
                AddTag("qCarga", lines[qCarga], sb, ConhecimentoInfCTeNormInfServicoInfQ, "<infQ>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfServicoInfQ, "<infQ>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfServicoInfQ, "<infQ>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infQ>");
            }
        }
    }
}
