/*
 * Validates a repeatable 15110 record (<infUnidCarga>) nested under 15100. It may follow its 15100
 * parent, another 15110 or a 15111. It may be followed by 15000, 15100, 15110, 15111 or 15900, and
 * each rule fails fast with a TransformError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    /// <summary>
    /// Informações das Unidade de Carga (Containeres/ULD/Outros)
    /// </summary>
    internal class CTe15110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15110";
            string lineIdentification = "<infUnidCarga>";

            //VERIFICANDO SE O PAI É COMO ESPERADO
            string fatherLine = "15100";
            // Parent is tested for null first, so the LineNumber read is reached only when a
            // parent exists.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "15110;15111;15100";
            string validateAfter = "15100";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "15000;15100;15110;15111;15900";
            // Example: Next "15111" sits at index 18 of the list and is non-empty, so a 15110
            // followed by a 15111 passes.
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);
                

            return null;
        }
    }
}
