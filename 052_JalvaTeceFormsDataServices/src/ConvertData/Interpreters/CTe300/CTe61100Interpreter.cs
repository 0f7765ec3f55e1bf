using System;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 61100: its parent must be 61000, it must come directly after 61000, and it must
    /// be followed by 61150.
    /// </summary>
    internal class CTe61100Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string line = "61100"; const string tag = "<formulario>";
            //Linha Pai
            var validFather = "61000";

            // A node with no parent fails this check.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "61000";
            // Here the accepted list and the message text are the same single code.
            var baseValid = "61000";

            // An empty Previous is accepted, because IndexOf of an empty string returns 0.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "61150";

            // An empty Next is rejected, so 61100 can never be the last line. This makes the 61150
            // barcode line mandatory after 61100.
            if (validNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + validNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
