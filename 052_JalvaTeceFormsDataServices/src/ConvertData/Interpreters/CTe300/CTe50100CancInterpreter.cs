using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe50100CancInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Checks line 50100, which may repeat with no count limit, under parent 50000.
            string line = "50100", tag = "<B2B>";
            //Linha Pai
            var validFather = "50000";

            // The parent must be 50000, so repeated 50100 lines stay siblings.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(validFather))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgMissingFather, validFather));

            //Regra para validar se a linha anterior é a esperada de acordo com as linhas passadas pelo parametro.
            var validPrevious = "50000C;50100C";
            // The message names only 50000, although a previous 50100 is also accepted for
            // repeats.
            var basePrevious = "50000";

            // An empty Previous passes the substring test.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + basePrevious);

            // After 50100 the file may continue with 50100 again, with 50150, or with 110000.
            var validNext = "50100C;50150C;110000C";

            // An empty Next passes, so 50100 may be the last line.
            if (validNext.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineOptionalNext);

            // A null return means the line is valid.
            return null;
        }
    }
}
