/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates a 61100 line: its parent must be 61000, the line right before it must be 61000,
    /// and the line after it must be 61150. Check returns null when all checks pass, and otherwise
    /// a TransformError naming the expected code for the first failed check.
    /// </summary>
    class CTe61100Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "61100";
            string tag = "<formulario>";
            string fatherLineNumber = "61000";

            #region Check Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));
            #endregion
            #region Check Prev
            // The previous list is just the parent code, so 61000 is the one listed value.
            _prevLine = fatherLineNumber;

            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + _prevLine);
            #endregion
            #region Check Next
            _nextLine = "61150";
            // An empty ctx.Next passes IndexOf at index 0, so IsNullOrEmpty is what makes the
            // following line required.
            if (_nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineNext + _nextLine);
            #endregion

            return null;
        }

    }
}
