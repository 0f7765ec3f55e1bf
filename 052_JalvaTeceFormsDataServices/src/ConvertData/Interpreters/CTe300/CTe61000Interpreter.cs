using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 61000, which opens a document group under parent 11000. It must be followed by
    /// 61100.
    /// </summary>
    internal class CTe61000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The error messages report the line as "61000" and the tag as "<documento>".
            const string line = "61000"; const string tag = "<documento>";

            //Linha Pai
            var validFather = "11000";

            // The only accepted parent is line 11000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "16000;16210;17100;17200;18000;18050;18100;18110;18120;18123;18126;19310;19320;19330;19332;19336;20000;20500;20510;22000;22050;22111;22112;22113;23000;24100;24120;24145;24160;24190;24200;24210;24300;25000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;61150;61200";

            // The message lists only the main accepted predecessors, while the validPrevious list
            // also accepts many detail lines and a repeated 61150 or 61200 group.
            var baseValid = "16000;17100;18000;20000;24100;24120;24145;24160;24190;24200;24210";

            // The substring search matches codes anywhere in the semicolon-separated list, so a
            // partial code such as "1000" passes.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "61100";

            // The IsNullOrEmpty test is needed because an empty Next gives index 0 and would
            // otherwise pass. Without it, a 61000 line at the end of the file would be accepted.
            if (validNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + validNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
