using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks line 61150: its parent must be 61000, it may repeat, and it is followed by another
    /// 61150, a 61200, a new 61000 group, or 10000.
    /// </summary>
    internal class CTe61150Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string line = "61150", tag = "<codigobarra>";

            //Linha Pai
            var validFather = "61000";

            // The parent must be 61000, so consecutive 61150 lines stay siblings in the same
            // group.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Válida se a linha anterior a atual é válida de acordo com as linhas passadas
            var validPrevious = "61100;61150";
            // Only 61100 is named in the message, although a previous 61150 is also accepted for
            // repeats.
            var baseValid = "61100";
            // The number of 61150 repeats is not limited here.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + baseValid);

            //Válida se a linha posterior a atual é válida de acordo com as linhas passadas
            var validNext = "10000;61000;61150;61200";

            // An empty Next passes, so 61150 may close the file.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
