/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates a 50280 line by its occurrence count and its neighbours: one 50280 line is
    /// accepted, the previous code must come from a fixed list, and a following line must match
    /// 10000 or 61000 or be absent. Check returns null on success or a TransformError for the first
    /// check that fails.
    /// </summary>
    class CTe50280Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50280";
            string tag = "<ePrintServerAddress>";
            // Used in this method only in the previous-line error message, where it is appended to
            // msgFailedLinePrevious.
            string fatherLineNumber = "50000";

            // CountLine must not exceed 1: a count of 1 passes and 2 fails.
            if (ctx.CountLine(_lineName) > 1)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));

            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160;50200;50240;50250;50260;50270;50271";

            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;61000";

            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
