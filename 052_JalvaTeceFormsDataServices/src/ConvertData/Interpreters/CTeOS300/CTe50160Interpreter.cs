/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    class CTe50160Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Reassigned at the start of each Check call, so no value carries over from an earlier
        /// line.
        /// </summary>
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50160";
            string tag = "<B2BPDFDirectory>";
            string fatherLineNumber = "50000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));

            // CountLine above 10 fails: a count of 10 passes, and 11 is rejected.
            if (ctx.CountLine(_lineName) > 10)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, _lineName));

            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160";

            // IndexOf searches the list as plain text, so a match anywhere counts; for example,
            // 50150 is found at index 18.
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50160;50200;50240;50270;50271;50280;50290;61000";

            // An empty ctx.Next matches at index 0, so an absent following line passes this
            // optional check.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
