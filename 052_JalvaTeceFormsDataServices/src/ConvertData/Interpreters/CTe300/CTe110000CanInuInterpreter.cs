using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
        //Declara a classe do interpretador a ser utilizado.
    internal class CTe110000CanInuInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// Trecho de código responsável por analisar a linha do leiaute de acordo com as regras definidas
        /// </summary>
        /// <param name="engine">Engine que esta sendo executada</param>
        /// <param name="ctx">Contexto de execução corrente</param>
        /// <returns>Retornar o objeto com os dados do erro caso a regra de erro seja aplicada.</returns>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Checks line 110000, which closes the combined layout and may appear only once.
            string line = "110000", tag = "<tempoLimite>";

            //Regra para verificar se a linha esta repedita de acordo com a linha passada.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    string.Format(InterpreterHelper.msgRepetLineCte, line));

            //Regra para validar se a linha anterior é a esperada de acordo com os parâmetros passados.
            var validPrevious = "00000CI;50100CI;50150CI";

            // Only 00000 is named in the message, while 50100 and 50150 are also accepted as
            // previous lines.
            var basePrevious = "00000";

            // An empty Previous is accepted, because IndexOf of an empty string returns 0.
            if (validPrevious.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedLinePrevious + basePrevious);

            //Regra para validar que não existe linha posterior a esta.
            if (!string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, string.Empty,
                    InterpreterHelper.msgFailedAfterLastLine);

            // A null return means the line is valid.
            return null;
        }
    }
}
