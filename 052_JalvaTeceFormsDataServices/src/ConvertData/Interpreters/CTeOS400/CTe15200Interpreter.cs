/*
 * Validates the 15200 <infDocRef> line under 15000. Its previous and next lists both include
 * 15200, so consecutive 15200 lines pass these checks. Check returns null when the parent,
 * previous and next rules hold, and a TransformError otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do infDocRef
    /// </summary>
    internal class CTe15200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "15200";
            string xmlnode = "<infDocRef>";
            string father = "15000";

            // The parent must exist and have line number 15000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "15110;15100;15200";
            string expectedChoices = previousChoices;

            // 15110, 15100 or 15200 may precede this line. The error appends expectedChoices,
            // which here equals the same three-entry list.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + expectedChoices);
            }

            //Regras posteriores
            previousChoices = "10000;15200;15300;15400;22000;23000;25500;26000;50000;61000";
            expectedChoices = previousChoices;

            // Ten followers are accepted, 15200 among them, and the error lists all ten. An empty
            // Next fails through IsNullOrEmpty.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
