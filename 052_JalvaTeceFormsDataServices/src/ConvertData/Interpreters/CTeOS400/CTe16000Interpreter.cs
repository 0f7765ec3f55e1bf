/*
 * Validates the 16000 <rodoOS> line, the child of 15400. It must sit under a 15400 parent and
 * follow 15400 directly. Its next line is checked against a nine-entry list, without the
 * IsNullOrEmpty test used elsewhere, and a failure uses the optional-next message. Check returns
 * null when these checks pass and a TransformError otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do rodoOS
    /// </summary>
    internal class CTe16000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "16000";
            string xmlnode = "<rodoOS>";
            string father = "15400";

            // The parent must exist and have line number 15400.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "15400";

            // Only 15400 is accepted as the previous line.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores
            previousChoices = "10000;16200;17000;22000;23000;25500;26000;50000;61000";

            if (previousChoices.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;

        }
    }
}
