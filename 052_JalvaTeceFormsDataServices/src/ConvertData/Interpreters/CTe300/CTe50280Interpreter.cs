using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 50280 of the layout: it may appear at most once, and it must sit between the
    /// 50000 block lines and either 10000 or 61000.
    /// </summary>
    internal class CTe50280Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "50280", tag = "<ePrintServerAddress>";

            //Verifica a quantidade de ocorrências das linhas de acordo com os parâmetros passados
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineNfe, line));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271";
            // Only 50000 is named in the error message, even though any of the listed previous
            // lines is accepted.
            var baseValid = "50000";

            // IndexOf is a substring search, so a fragment such as "5000" or "100" also passes. An
            // empty Previous always passes, because IndexOf of an empty string returns 0.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "10000;61000";

            // A null or empty Next passes here, because an empty Next gives index 0, so this line
            // may be the last one. A null Next would make IndexOf throw.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line passed every check.
            return null;
        }
    }
}
