/*
 * Validates a 15000 record, returning the first failure as a TransformError, or null on success.
 * The node must be a direct child of 11000. The preceding line may be any of the seven types 14100
 * through 14210, 14300 or 14400. The following line must be one of 15100, 15200, 15300, 15900,
 * 22000, 22050, 22100, 22200 or 22300.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe15000Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "15000";
            const string FIELD = "<infCTeNorm>";
            const string PARENT_LINE_TYPE = "11000";

            //Verificar se linha atual tem linha pai
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(PARENT_LINE_TYPE))
            {
                // The parent is matched against 11000, the same parent used for 12400, not against
                // the line directly before it.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgMissingFather, PARENT_LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "14100;14120;14145;14160;14190;14200;14210;14300;14400";
            // currentLine holds only the seven child types for the message, while previousLines
            // also accepts 14300 and 14400.
            string currentLine = "14100;14120;14145;14160;14190;14200;14210";
            // An empty Previous gives IndexOf 0 and passes this check.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + currentLine);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "15100;15200;15300;15900;22000;22050;22100;22200;22300";
            // Of the nine accepted successors, only 15100 and 15900 are named in the failure
            // message.
            currentLine = "15100;15900";
            // The IsNullOrEmpty test rejects a 15000 that ends the input, since IndexOf of an
            // empty string is 0.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
