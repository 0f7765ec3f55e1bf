/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50240 line under parent 50000 using fixed lists of previous and
    /// next codes, returning null when the line fits or a TransformError for the first check that
    /// fails. Neither list contains 50240, so with two 50240 lines in a row, the next check of the
    /// first one rejects it.
    /// </summary>
    class CTe50240Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50240";
            string tag = "<ErpControl>";
            string fatherLineNumber = "50000";

            #region Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));
            #endregion
            #region Check Prev
            // Matching is a text search over this string: for ctx.Previous 50160, IndexOf returns
            // 24 and the check passes.
            _prevLine = "50000;50100;50110;50150;50160;50200";

            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, "50240", tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50250;50260;50270;50271;50280;50290;61000";

            // An empty ctx.Next yields index 0, so a missing following line is accepted.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, "50240", tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
