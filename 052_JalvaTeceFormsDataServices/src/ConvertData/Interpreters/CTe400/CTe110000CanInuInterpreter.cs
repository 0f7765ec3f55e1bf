using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    /// <summary>
    /// Validates the closing line of a combined cancel and void file; it may appear once and
    /// nothing may come after it.
    /// </summary>
    internal class CTe110000CanInuInterpreter : AbstractInterpreter
    {
        /// <summary>
        /// An empty or null ctx.Next is how the end of the file is detected, so any following line
        /// is rejected.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
              //Variáveis
            string currentLine = "110000";
            string NameTag = "<tempoLimite>";
            
            //Regra TAF Até N ocorrências
            if (ctx.CountLine(currentLine) > 1)
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, currentLine));

            // Regra TAF Linha anterior é valida.
            // 1º modo - Linha posterior ao dadosAdic
            // 2º modo - Linha posterior a anterior
            if ( ("00000" + "C" + "I" + ";" + "50100" + "C" + "I" + ";" + "50150" + "C" + "I").IndexOf(ctx.Previous) < 0) // 2º modo
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + "00000");
            
            // Final do arquivo
            if (!string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedAfterLastLine);
            
            // Null means the line passed every rule.
            return null;
        }
    }
}
