using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe50000CancInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // This class checks line 50000 in the cancellation layout, which is a different rule
            // set from the 50000 line of the main document layout.
            string line = "50000", tag = "<dadosAdic>";
            //Linha Pai
            var validFather = "00000";

            // The parent must be 00000, the header line.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Regra para verificar se a linha esta repedita de acordo com os parâmetros passados
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, line));

            //Regra para validar se a linha anterior é a esperada de acordo com as linhas passadas pelo parametro.
            var validPrevious = "00010C";

            // Only 00010 is accepted as the previous line. The "C" suffix is removed before the
            // code appears in the message.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + validPrevious.Replace("C", ""));

            // A 50000 line must be followed by 50100 or 50150.
            var validNext = "50100C;50150C";

            // An empty Next is rejected, so 50000 cannot be the last line.
            if (validNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + validNext.Replace("C", ""));

            // A null return means the line is valid.
            return null;
        }
    }
}
