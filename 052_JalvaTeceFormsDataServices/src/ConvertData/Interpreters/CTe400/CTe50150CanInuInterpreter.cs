using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    /// <summary>
    /// Validates a line under 50000 that may follow 50000, 50100 or another 50150, and may be
    /// followed by another 50150 or by 110000.
    /// </summary>
    internal class CTe50150CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
             //Variáveis
            string currentLine = "50150";
            string NameTag = "<B2BDirectory>";
           
            // Regra da tag pai
            string nBaseLine = "50000";

            // The repetition limit here is ten occurrences; counting uses the full code "50150",
            // unlike the single-occurrence checks that drop the first digit.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nBaseLine))
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgMissingFather, nBaseLine));
            else
            {
                //Regra TAF Até N ocorrências
                if (ctx.CountLine(currentLine) > 10)
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, currentLine));

                // Regra TAF Linha anterior é valida.
                // 1º modo - Linha posterior ao dadosAdic
                // 2º modo - Linha posterior a anterior
                if (("50000" + "C" + "I" + ";" + "50100" + "C" + "I" + ";" + "50150" + "C" + "I" ).IndexOf(ctx.Previous) < 0) // 2º modo
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nBaseLine);

                // Regra TAF Linha posterior é valida
                if ( ("50150" + "C" + "I" + ";" + "110000" + "C" + "I").IndexOf(ctx.Next) < 0)
                        return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            // Null means the line passed every rule.
            return null;
        }
    }
}
