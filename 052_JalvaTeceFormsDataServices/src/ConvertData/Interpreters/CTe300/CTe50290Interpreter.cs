using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 50290: its parent must be 50000, and its neighbours follow the same rules as
    /// 50280. There is no repeat limit.
    /// </summary>
    internal class CTe50290Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The parent check runs first, so a line placed under the wrong parent is reported as
            // a missing parent, even when its neighbours are also wrong.
            string line = "50290", tag = "<BaseForm>";
            //Linha Pai
            var validFather = "50000";

            // The parent is compared as an integer, so the text "50000" is converted before the
            // comparison. A node with no parent fails here.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "50000;50100;50110;50150;50160;50200;50210";
            // Only 50000 is named in the error message, although every line listed before it is
            // accepted.
            var baseValid = "50000";

            // The substring match also accepts fragments of the listed codes, and it accepts an
            // empty Previous.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "10000;61000";

            // An empty Next passes, so 50290 may be the last line.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
