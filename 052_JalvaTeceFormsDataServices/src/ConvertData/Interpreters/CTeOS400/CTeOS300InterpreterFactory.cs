/*
 * Checks the ordering of the trailing 50000-range and 61000-range lines of the same text layout.
 * Each interpreter first tests its parent node, then its predecessor, then its successor, and
 * returns a TransformError for the first failure or null. Successor lists are tested with
 * string.IndexOf, and IndexOf("") returns 0, so where no empty test is added the line may be the
 * last line of the input. A 61000 <documento> block must run 61000, 61100, then one or more 61150
 * lines and any number of 61200 lines; after these the input may end, or a new 61000 or 10000 line
 * may begin.
 */
using System;
using JalvaTecSolutions.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    internal class CTe50271Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "50271",
                tag = "<BloquearImpressao>",
                father = "50000";

            // The node's parent must be the 50000 line; a node with no parent also fails.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, line));

            // Only the predecessor list is tested, but the error text names only the mandatory
            // 50000.
            string previous = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260",
                   obrigatorio = "50000";

            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            string next = "10000;50280;50290;61000";

            // An empty Next passes this test, so 50271 may end the input.
            if (next.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de ePrintServerAddress
    /// </summary>
    internal class CTe50280Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "50280",
                tag = "<ePrintServerAddress>";

            // <ePrintServerAddress> may appear at most once.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, line));

            string previous = "50000;50100;50110;50150;50160;50200;50240;50250;50260;50270;50271",
                   obrigatorio = "50000";

            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            // After 50280 only a new 10000 line, a 61000 line or the end of the input is accepted.
            string next = "10000;61000";

            if (next.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }


    internal class CTe50290Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "50290",
                   tag = "<BaseForm>",
                   father = "50000";

            // <BaseForm> must sit directly under the 50000 line.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            string previous = "50000;50100;50110;50150;50160;50200",
                   obrigatorio = "50000";

            // 50290 may only directly follow 50000, 50100, 50110, 50150, 50160 or 50200.
            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            string next = "10000;61000";

            if (next.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de documento
    /// </summary>
    internal class CTe61000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "61000",
                tag = "<documento>";

            string father = "11000";

            // <documento> must be a child of the 11000 (<infCte>) line, not of 50000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            // Many codes may precede 61000, including 61150 and 61200, so a new documento block
            // can directly follow the previous block; the error text lists only the four codes in
            // obrigatorio.
            string previous = "15100;15110;15200;15300;16000;16200;16400;17000;22100;22200;22230;22260;23100;23200;24000;25500;26000;50100;50110;50150;50160;50200;50240;50250;50260;50270;50271;50280;50290;61150;61200",
                   obrigatorio = "15100;23100;23200;24000";

            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            string next = "61100",
                   obrigatorio2 = "61100";

            // A documento line must be followed by 61100, and end of input is rejected.
            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + obrigatorio2);
            
            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de formulario
    /// </summary>
    internal class CTe61100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "61100",
                tag = "<formulario>";

            string father = "61000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            // <formulario> must come directly after 61000 and be followed by 61150, so each block
            // has exactly this opening pair.
            string previous = "61000",
                   obrigatorio = "61000";
            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            string next = "61150",
                    obrigatorio2 = "61150";

            if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + obrigatorio2);
            
            return null;
        }
    }



    /// <summary>
    /// Interpreta os dados contidos no segmento de codigobarra
    /// </summary>
    internal class CTe61150Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "61150",
                tag = "<codigobarra>";

            string father = "61000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            string previous = "61100;61150",
                   obrigatorio = "61100";

            // A 61150 line follows 61100 or another 61150, so the barcode lines of a block form
            // one unbroken run.
            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            // 61150 is not required to have a successor; an empty Next passes, so a block may end
            // the input here.
            string next = "10000;61000;61150;61200";
            
            if (next.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }



    /// <summary>
    /// Interpreta os dados contidos no segmento 61200
    /// </summary>
    internal class CTe61200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // No tag is defined for 61200, so every error from this check carries an empty tag.
            string line = "61200",
                   father = "61000";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, "", "", String.Format(InterpreterHelper.msgMissingFather, father));

            string previous = "61150;61200",
                   obrigatorio;

            obrigatorio = "61150";

            if (previous.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, "", "", InterpreterHelper.msgFailedLinePrevious + obrigatorio);

            // 61150 is not in the list, so any 61200 lines must come after all barcode lines of
            // the block.
            string next = "10000;61000;61200";

            if (next.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, line, "", "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }
    }
}
