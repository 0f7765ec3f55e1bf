/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
        using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
        using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
        using System;

    /// <summary>
    /// Validates a 61150 line under parent 61000: it must follow 61100 or another 61150, and a
    /// following line's code must be in the list 10000, 61000, 61150, 61200. Because 61150 is in
    /// both lists, several 61150 lines can run in a row after one 61100. Check returns null on
    /// success or a TransformError for the first failed check.
    /// </summary>
    class CTe61150Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "61150";
            string tag = "<codigobarra>";
            string fatherLineNumber = "61000";

            #region Check Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));
            #endregion
            #region Check Prev
            _prevLine = "61100;61150";
            // Only 61100 is named in the message, although the check also accepts 61150.
            string prevLineMsg = "61100";
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + prevLineMsg);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;61000;61150;61200";

            // An empty ctx.Next is found at index 0 and passes.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
