/*
 * Checks the root record of the combined Canc and Inut layout (<cteCancInut>). CountLine on
 * "0000", the code without its first character, must not exceed one. The next code must be found
 * in "50000CI;110000CI".
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{   
    internal class CTe00000CanInuInterpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

              //Variáveis
            string currentLine = "00000";
            string NameTag = "<cteCancInut>";
            
  
            //Regra TAF Até N ocorrências
            if (ctx.CountLine(currentLine.Substring(1)) > 1)
                return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", string.Format(InterpreterHelper.msgRepetLineCte, currentLine));

            // Regra TAF Linha posterior é valida
            if ( ("50000" + "C" + "I" + ";" + "110000" + "C" + "I").IndexOf(ctx.Next) < 0)
                    return new TransformError(ctx.ActualLine + 1, currentLine, NameTag, "", InterpreterHelper.msgFailedLineOptionalNext);

            // Next has no empty test, so an empty Next gives index 0 and the method returns null.
            return null;
        }
    }
}
