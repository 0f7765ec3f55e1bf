using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    internal class CTe50000CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
              //Variáveis
            string currentLine = "50000";
            string NameTag = "<dadosAdic>";

            // Regra da tag pai
            string nBaseLine = "00000";

            // Parsing "00000" gives 0, so the parent's LineNumber must be exactly 0.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nBaseLine))
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgMissingFather, nBaseLine));
            else
            {

                //Regra TAF Até N ocorrências
                if (ctx.CountLine(currentLine) > 1)
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, currentLine));

                // Regra TAF Linha anterior é valida.
                if ((nBaseLine + "CI").IndexOf(ctx.Previous) < 0)
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + nBaseLine);

                // Regra TAF Linha posterior é valida
                if ( ("50100" + "C" + "I" + ";" + "50150" + "C" + "I").IndexOf(ctx.Next) < 0 
                    || string.IsNullOrEmpty(ctx.Next))
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineNext + ("50100" + "C" + "I" + ";" + "50150" + "C" + "I").Replace("C", "").Replace("I", ""));
            }

            // Reached only when every rule passes. The next-line error above strips each C and I,
            // so its message reads "50100;50150".
            return null;
        }
    }
}
