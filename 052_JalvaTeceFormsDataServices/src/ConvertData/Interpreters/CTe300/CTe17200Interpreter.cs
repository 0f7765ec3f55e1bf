using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    /// <summary>
    /// Checks record 17200 (&lt;tarifa&gt;). Its parent is 17000, not the 17100 that comes before
    /// it.
    /// </summary>
    internal class CTe17200Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "17200";
            string nodeName = "<tarifa>";
            string listOfPossiblePreviousLine;

            string liNumParent = "17000";

            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // <tarifa> must come after <natCarga> or its last 17110 line.
            listOfPossiblePreviousLine = "17100;17110";
            liNumParent = "17100";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            // The next record is optional. It may be the 17300 <peri> group, one of the records
            // after the mode block or the next document (10000); an empty Next passes.
            string listOfPossiblesNext = "10000;17300;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            if (listOfPossiblesNext.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
