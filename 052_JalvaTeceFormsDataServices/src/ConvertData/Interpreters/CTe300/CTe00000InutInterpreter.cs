using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    //Declara a classe do interpretador a ser utilizado.
    internal class CTe00000InutInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The "I" suffix in validNext keeps the voiding codes apart from the cancellation
            // codes during the substring search. It is stripped before the code is shown in a
            // message.
            string validNext = string.Empty; const string line = "00000", tag = "<inutCTe>";


            //Regra para verificar se a linha esta repedita de acordo com os parâmetros passados
            if (ctx.CountLine(line.Substring(1)) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, line));

            //Regra para validar se a próxima linha é a esperada de acordo com as linhas passadas pelo parametro.
            validNext = "00010I";

            // An empty Next is rejected, so 00010 must follow the header.
            if (validNext.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLineNext + validNext.Replace("I", ""));

            // A null return means the line is valid.
            return null;
        }
    }
}
