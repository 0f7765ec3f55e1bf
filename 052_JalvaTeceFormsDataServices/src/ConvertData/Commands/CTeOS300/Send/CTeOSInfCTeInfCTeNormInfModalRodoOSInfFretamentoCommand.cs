/*
 * Writes a complete infFretamento element from one delimited line: a required tpFretamento from
 * field 1 and an optional dhViagem from field 2. Failures are recorded through Engine.CreateError.
 * The closing tag is in the finally block, so the element is closed even when a field is missing
 * or AddTag fails.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int tpFretamento = 1;
        private static readonly int dhViagem = 2;
        public CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var values = Data.Split(Separator);
            try
            {
                sb.Append("<infFretamento>");

                AddTag("tpFretamento", values[tpFretamento], sb, ConhecimentoRodoOSVeic, "<infFretamento>");
                // dhViagem is looked up by index before AddOptionalTag runs. A line with only two
                // fields therefore fails here with IndexOutOfRangeException, even though the tag
                // itself is optional, and the error is reported as missing fields.
                AddOptionalTag("dhViagem", values[dhViagem], sb);
			}
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<infFretamento>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOSVeic, "<infFretamento>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infFretamento>");
            }
        }
    }
}
