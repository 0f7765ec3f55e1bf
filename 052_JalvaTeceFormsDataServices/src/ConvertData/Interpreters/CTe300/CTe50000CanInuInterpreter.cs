using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe50000CanInuInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // This class checks line 50000 in the combined layout: parent 00000, at most one
            // occurrence, and 50100 or 50150 must follow.
            string line = "50000", tag = "<dadosAdic>";
            //Linha Pai
            var validFather = "00000";

            // A node with no parent fails this check.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Regra para verificar se a linha esta repedita de acordo com os parâmetros passados
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, line));

            //Regra para validar se a linha anterior é a esperada de acordo com as linhas passadas pelo parametro.
            var validPrevious = "00000CI";

            // Only 00000 may come before this line. In this layout there is no 00010 between the
            // header and 50000.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + validPrevious.Replace("CI", ""));

            // Removing "CI" turns the message text into "50100;50150".
            var validNext = "50100CI;50150CI";

            // An empty Next is rejected, so 50000 cannot be the last line.
            if (validNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + validNext.Replace("CI", ""));

            // A null return means the line is valid.
            return null;
        }
    }
}
