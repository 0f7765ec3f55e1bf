using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    /// <summary>
    /// Validates a line that hangs under 50000 and may repeat, since it may follow either 50000 or
    /// another 50100; no repetition limit is applied.
    /// </summary>
    internal class CTe50100CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
              //Variáveis
            string currentLine = "50100";
            // The error for a wrong previous line names only 50000, even when a preceding 50100 is
            // also allowed.
            string NameTag = "<B2B>";

            // Regra da tag pai
            string nBaseLine = "50000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nBaseLine))
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgMissingFather, nBaseLine));
            else
            {

                // Regra TAF Linha anterior é valida.
                // 1º modo - Linha posterior ao dadosAdic
                // 2º modo - Linha posterior a ela mesma
                if (("50000" + "C" + "I" + ";" + "50100" + "C" + "I").IndexOf(ctx.Previous) < 0) // 2º modo
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nBaseLine);

                // Regra TAF Linha posterior é valida
                if (("50100" + "C" + "I" + ";" + "50150" + "C" + "I" + ";" + "110000" + "C" + "I").IndexOf(ctx.Next) < 0)
                        return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
         // Null means the line passed every rule.
         return null;
        }
    }
}
