using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe00010InutInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The "I" suffix keeps this code from matching "00000C" or "00000CI" in the substring
            // search.
            const string validPrevious = "00000I";
            // There is no check on the next line, so anything, or nothing, may follow 00010 in the
            // voiding layout.
            const string line = "00010", tag = "<infInut>";
            //Linha Pai
            var validFather = "00000";

            // The parent must be 00000.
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
                    InterpreterHelper.msgFailedLinePrevious + validPrevious.Replace("I", ""));
            // A null return means the line is valid.
            return null;
        }
    }
}
