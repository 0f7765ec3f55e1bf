using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Detalhe de Informações de Tag para Serviço Globalizado
    /// </summary>
    internal class CTe22200Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Detalhe de Informações de Tag para Serviço Globalizado
        /// </summary>
        /// <remarks>
        /// 0,10 – OPCIONAL falso
        /// 1 – Caráter da Operação Geral
        /// 4 – Forma de Pagamento Geral
        /// 3 – Meio de Transporte Geral
        /// 1 – Especificação de Pessoa Desconhecida ou de Órgão Público
        /// 1 – Indicador do Recolhimento do ICMS Devido por Fora do Sistema
        /// 5 – Detalhe de ICMS
        /// 2 – Detalhe do Recolhimento do ICMS Devido por Fora do Sistema
        /// 1 – Detalhe da Sigla e do Número do Conhecimento Anulado
        /// 7 – Informações de Componentes do Valor da Prestação de Serviço
        /// 2,00 – OBRIGATÓRIO: O tag <infGlobalizado> deve ser descrito quando o serviço de transporte for Globalizado.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Id and tag are copied into each TransformError so the caller can show where the
            // layout failed.
            const string lineId = "22200";
            const string tag = "<infGlobalizado>";
            string lineFather = "15000";

            // The globalised-service record belongs directly under 15000. Any other parent, or
            // none, stops the check with the missing-father message.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // The accepted previous ids are the last records of the sibling groups under 15000,
            // including the 22110 children 22111 to 22113. Matching is by substring, so every id
            // listed here is accepted.
            const string LinesValidPrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;"
                                              + "20000;20500;20510;22000;22050;22052;22056;22109;22111;22112;22113";
            // This shorter list is only the text shown in the error message. It is not used for
            // matching, so adding an id to the message does not make that id valid.
            const string LinesCalic = "16000;17200;18000;19000;20000;20500";

            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                // The message lists LinesCalic rather than the full accepted list.
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesCalic);
            }
            // After 22200 only 22300 or a record outside the 15000 group may follow. 22200 is not
            // in the list, so it cannot repeat back to back.
            const string LinesValidNext = "10000;22300;25500;26000;50000;61000";

            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
