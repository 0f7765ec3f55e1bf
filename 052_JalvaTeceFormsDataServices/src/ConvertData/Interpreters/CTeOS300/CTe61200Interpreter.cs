/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
        using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
        using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
        using System;

    /// <summary>
    /// Validates a 61200 line under parent 61000: it must follow 61150 or another 61200, and a
    /// following line, if any, must match 10000, 61000 or 61200, so 61200 lines may repeat after
    /// the 61150 run. Each TransformError here passes an empty string where the other interpreters
    /// pass the XML tag.
    /// </summary>
    class CTe61200Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "61200";
            string fatherLineNumber = "61000";

            #region Check Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, "", "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));
            #endregion
            #region Check Prev
            _prevLine = "61150;61200";
            // The message names only 61150, though 61200 also passes the check.
            string prevLineMsg = "61150";
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, "", "", InterpreterHelper.msgFailedLinePrevious + prevLineMsg);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;61000;61200";

            // For ctx.Next 61200, IndexOf returns 12, and for an empty ctx.Next it returns 0; both
            // pass.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, "", "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
