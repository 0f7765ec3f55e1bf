/*
 * Validates the 14400 <ICMSUFFim> line under 14000. It may follow any of the six ICMS lines or
 * 14300, and must be followed by one of seven lines starting at 14500. Check returns null when the
 * parent, previous and next rules hold, and a TransformError for the first that fails otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do ICMSUFFim
    /// </summary>
    internal class CTe14400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "14400";
            string xmlnode = "<ICMSUFFim>";
            string father = "14000";

            // The missing-father error fires for a null parent or for a parent whose line number
            // is not 14000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "14100;14120;14145;14190;14200;14210;14300";
            string expectedChoices = previousChoices;

            // Seven previous lines are accepted: the six ICMS choices and 14300. The error lists
            // the same seven.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "14500;15000;23000;25500;26000;50000;61000";
            expectedChoices = previousChoices;

            // Here the expected list equals the accepted list, so the error names all seven
            // followers. An empty Next fails through IsNullOrEmpty.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
