/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50200 line: it needs parent 50000, a previous line from the
    /// listed codes and, if anything follows, a next line from the next list. 50200 appears in both
    /// lists, so consecutive 50200 lines pass. A null result means the line is valid.
    /// </summary>
    class CTe50200Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;


        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50200";
            string tag = "<obsDadosAdic>";
            string fatherLineNumber = "50000";

            #region Check Father
            // Convert.ToInt32 turns "50000" into 50000 for comparison with the parent's
            // LineNumber; a null Parent fails first, so LineNumber is never read on it.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));
            #endregion
            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160;50200";

            // On failure, the message is msgFailedLinePrevious followed by the parent code 50000.
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50200;50240;50250;50260;50270;50271;50280;50290;61000";

            // An empty ctx.Next is found at index 0 and passes.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion
            return null;
        }
    }
}
