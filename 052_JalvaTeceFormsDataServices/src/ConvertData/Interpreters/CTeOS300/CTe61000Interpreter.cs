/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates a 61000 line, which must sit under parent 11000, follow one of a long list of
    /// codes and be followed directly by 61100. Check returns null when all three checks pass, and
    /// otherwise a TransformError for the first that fails. The next line is required here, unlike
    /// the optional next checks of the 50xxx lines.
    /// </summary>
    class CTe61000Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "61000";
            string tag = "<documento>";
            string fatherLineNumber = "11000";

            #region Check Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgMissingFather, fatherLineNumber));
            #endregion
            #region Check Prev
            _prevLine = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25000;25500;26000;50100;50110;50150;50160;50200;50240;50250;50260;50270;50271;50280;50290;61150;61200";
            // Only this shorter subset goes into the error message; the check itself uses the full
            // _prevLine list.
            string prevLineMsg = "15100;23100;23200;24000;25000";
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + prevLineMsg);
            #endregion
            #region Check Next
            _nextLine = "61100";

            // IndexOf with an empty string returns 0, so the IsNullOrEmpty test is what rejects a
            // missing next line.
            if (_nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineNext + _nextLine);
            #endregion

            return null;
        }
    }
}
