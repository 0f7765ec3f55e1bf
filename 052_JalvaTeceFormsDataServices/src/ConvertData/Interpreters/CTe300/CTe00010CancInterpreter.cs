using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe00010CancInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The "C" suffix keeps the cancellation codes apart from the voiding ("I") codes
            // during the substring search.
            const string validPrevious = "00000C", line = "00010", tag = "<infCanc>";
            //Linha Pai
            var validFather = "00000";

            // The parent must be 00000. A node with no parent fails this check.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Regra para verificar se a linha esta repedita de acordo com os parâmetros passados
            if (ctx.CountLine(line.Substring(1)) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, line));

            //Regra para validar se a linha anterior é a esperada de acordo com as linhas passadas pelo parametro.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + validPrevious.Replace("C", ""));

            // Both 50000 and 110000 are optional continuations.
            var validNext = "50000C;110000C";

            // An empty Next passes here, so 00010 may be the last line.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
