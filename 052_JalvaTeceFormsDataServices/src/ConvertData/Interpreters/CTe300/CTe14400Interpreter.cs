/*
 * Validates a 14400 record, returning the first failed check as a TransformError, or null. It must
 * sit under a 14000 node. It may follow any of the seven child types or a 14300, and must be
 * followed by 15000, 23000 or 25000. This makes 14300 optional between a child type and 14400.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe14400Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "14400";
            const string FIELD = "<ICMSUFFim>";
            const string PARENT_LINE_TYPE = "14000";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // The null test on Parent short-circuits before LineNumber is read. The parent
                // must be the integer 14000.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "14100;14120;14145;14160;14190;14200;14210;14300";
            // The accepted predecessors are found by substring search, and an empty Previous
            // passes at index 0.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "15000;23000;25000";
            // currentLine repeats nextLines here, so the failure message lists exactly the
            // accepted successors.
            string currentLine = "15000;23000;25000";
            // IsNullOrEmpty rejects a 14400 with no following line.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
