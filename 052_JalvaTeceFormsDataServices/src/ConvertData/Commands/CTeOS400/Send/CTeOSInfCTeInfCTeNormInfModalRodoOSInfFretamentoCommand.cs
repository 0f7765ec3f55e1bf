/*
 * Writes the infFretamento element from one data line. Column 1 becomes tpFretamento, passed to
 * AddTag with the ConhecimentoRodoOSVeic section for error reporting, and column 2 becomes an
 * optional dhViagem tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{

    public class CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {

        public CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand(String data) : base(data)
        {

        }

        private static readonly int tpFretamento = 1;
        private static readonly int dhViagem = 2;

        public void Execute(StringBuilder sb)
        {

            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<infFretamento>");
                AddTag("tpFretamento", columns[tpFretamento], sb, ConhecimentoRodoOSVeic, "<infFretamento>");
                AddOptionalTag("dhViagem", columns[dhViagem], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<infFretamento>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<infFretamento>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // The end tag is in finally so the element closes even when a field is missing.
                // With only two columns, tpFretamento is already written, then columns[2] throws
                // and a "Falta Campos" error is recorded, and </infFretamento> still follows.
                sb.Append("</infFretamento>");
            }
        }
    }
}
