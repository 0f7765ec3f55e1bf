using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Informações de Responsável técnico pelo preenchimento (RT)
    /// </summary>
    internal class CTe26000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Informações de Responsável técnico pelo preenchimento (RT)
        /// </summary>
        /// <remarks>
        /// 5,00 – OPCIONAL falso
        /// 4 – Informações do Responsável Técnico
        /// 7,00 – OPCIONAL: Informações de Responsável técnico pelo preenchimento do XML do CT-e e por sua transmissão. O grupo <infRespTec> deve ser informado somente se o emitente contratou empresa de informática (empresa de desenvolvimento de sistema de gestão comercial) pagando pelo desenvolvimento do aplicativo emissor de CT-e. Obs.: Este grupo deve ser informado somente se o Conhecimento for EMITIDO PELO WEB-SERVICE, excluindo-se os Conhecimentos emitidos pelo aplicativo da SEFAZ. A partir de 01 de maio de 2011 este grupo de informações se torna um Campo de Preenchimento Obrigatório.
        /// </remarks>
        /// <param name="engine"></param>
        /// <param name="ctx"></param>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string lineId = "26000";
            const string tag = "<infRespTec>";
            // The technical-responsible record belongs under 11000.
            string lineFather = "11000"; // Informacoes Administrativas

            // If the parent is missing or wrong, the check returns before the order checks.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, lineFather));
            }

            // 26000 is absent from this list, so two 26000 records in a row are rejected. 25500
            // before it is accepted.
            const string LinesValidPrevious = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;" +
                "22000;22050;22052;22056;22109;22111;22112;22113;22200;22310;23000;25000;25500";

            // The error message lists every accepted predecessor.
            if (LinesValidPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + LinesValidPrevious);
            }
            // 26000 is absent here as well. 25500 may follow it, so 25500 and 26000 can appear in
            // either order around each other.
            const string LinesValidNext = "10000;25500;50000;61000";

            // The error does not name the allowed next ids.
            if (LinesValidNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineId, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
