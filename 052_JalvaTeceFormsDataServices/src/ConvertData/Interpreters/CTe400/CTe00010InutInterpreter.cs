using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    internal class CTe00010InutInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            //Variáveis
            string currentLine = "00000I";
            // numLine is the code reported in errors. currentLine holds the suffixed previous
            // code, and removing "I" turns it into "00000" for the message.
            string numLine = "00010";
            string NameTag = "<infInut>";
            // Regra da tag Pai
            string nBaseLine = "00000";

            // A missing parent short-circuits the || before Parent.LineNumber is read, so no null
            // dereference happens here.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(nBaseLine))
                return new TransformError(ctx.ActualLine + 1, numLine, NameTag, "", string.Format(InterpreterHelper.msgMissingFather, nBaseLine));
            else
            {

                //Regra TAF Até N ocorrências
                if (ctx.CountLine(numLine.Substring(1)) > 1)
                    return new TransformError(ctx.ActualLine + 1, numLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, numLine));

                // Regra TAF Linha anterior é valida.
                if (currentLine.IndexOf(ctx.Previous) < 0)
                    return new TransformError(ctx.ActualLine + 1, numLine, NameTag, "", InterpreterHelper.msgFailedLinePrevious + currentLine.Replace("I",""));
            }

            return null;
        }
    }
}
