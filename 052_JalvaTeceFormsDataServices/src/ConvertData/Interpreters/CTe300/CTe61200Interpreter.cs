using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 61200. Its tag is empty, so errors for this line carry no tag name.
    /// </summary>
    internal class CTe61200Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "61200", tag = string.Empty;
            //Linha Pai
            var validFather = "61000";

            // The parent must be 61000, the same parent as 61150.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "61150;61200";
            // The message names only 61150, although a previous 61200 is also accepted so the line
            // can repeat.
            var baseValid = "61150";
            // An empty Previous passes, because IndexOf of an empty string returns 0.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "10000;61000;61200";

            // An empty Next passes, so this line may be the last one.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
