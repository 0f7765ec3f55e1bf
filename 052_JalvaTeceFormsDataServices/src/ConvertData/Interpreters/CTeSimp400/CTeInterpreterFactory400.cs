/*
 * Checks the line order of a positional text layout for a text-to-XML transform engine. A lazily
 * created singleton factory maps each line code string to an interpreter object. Each
 * interpreter's Check reads the shared InterpreterContext and tests the current node's parent,
 * repeat count, previous line and next line, in that order. Check returns a TransformError for the
 * first rule that fails and null when every rule passes. The shown rules enforce a chain: 00000,
 * then 10000, then optional 10100, 10200, 10201, 10210, 11000, 11110, 11111, 11200 and 11300
 * lines, then 12000, 12010 and 13000.
 */
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    /// <summary>
    /// Padrão para a criação de Intepretadores
    /// </summary>
    public class CTeInterpreterFactory400 : AbstractInterpreterFactory
    {
        /// <summary>
        /// Holds the one shared factory. It stays null until Instance is first read, and every
        /// later read returns the same object.
        /// </summary>
        private static CTeInterpreterFactory400 _instance;

        /// <summary>
        /// Creates the factory lazily on first access. The null test and the assignment both happen
        /// inside the lock, so two threads reading Instance at the same moment cannot each build a
        /// separate factory. The cost is that every read takes the lock, even after creation.
        /// </summary>
        public static CTeInterpreterFactory400 Instance
        {

            get
            {
                lock (_lock)
                {
                    // The null-coalescing assignment builds the factory only while _instance is
                    // still null and otherwise returns the stored object.
                    return _instance ?? (_instance = new CTeInterpreterFactory400());
                }
            }
        }

        /// <summary>
        /// Protected, so outside code has to go through Instance. The body registers nothing, and
        /// nothing in this class calls RegisterAll, so the interpreter map stays as the base class
        /// leaves it until RegisterAll runs.
        /// </summary>
        protected CTeInterpreterFactory400()
        {

        }

        /// <summary>
        /// Fills the inherited _interpreters map so the validator for a line can be found by its
        /// code. Every key gets a newly built interpreter object. Keys are strings rather than
        /// numbers, so leading zeros count: 00000 and 0 would be different keys.
        /// </summary>
        public override void RegisterAll()
        {
            _interpreters["00000"] = new CTe00000Interpreter();
            _interpreters["10000"] = new CTe10000Interpreter();
            _interpreters["10100"] = new CTe10100Interpreter();
            _interpreters["10200"] = new CTe10200Interpreter();
            _interpreters["10201"] = new CTe10201Interpreter();
            _interpreters["10210"] = new CTe10210Interpreter();
            _interpreters["11000"] = new CTe11000Interpreter();
            _interpreters["11110"] = new CTe11110Interpreter();
            _interpreters["11111"] = new CTe11111Interpreter();
            _interpreters["11200"] = new CTe11200Interpreter();
            _interpreters["11300"] = new CTe11300Interpreter();
            _interpreters["12000"] = new CTe12000Interpreter();
            _interpreters["12010"] = new CTe12010Interpreter();
            _interpreters["13000"] = new CTe13000Interpreter();
            _interpreters["13010"] = new CTe13010Interpreter();
            _interpreters["14000"] = new CTe14000Interpreter();
            _interpreters["14010"] = new CTe14010Interpreter();
            _interpreters["15000"] = new CTe15000Interpreter();
            _interpreters["15010"] = new CTe15010Interpreter();
            _interpreters["15100"] = new CTe15100Interpreter();
            _interpreters["15110"] = new CTe15110Interpreter();
            _interpreters["15111"] = new CTe15111Interpreter();
            _interpreters["15120"] = new CTe15120Interpreter();
            _interpreters["15121"] = new CTe15121Interpreter();
            _interpreters["15122"] = new CTe15122Interpreter();
            _interpreters["15123"] = new CTe15123Interpreter();
            _interpreters["15200"] = new CTe15200Interpreter();
            _interpreters["15210"] = new CTe15210Interpreter();
            _interpreters["15900"] = new CTe15900Interpreter();
            _interpreters["16000"] = new CTe16000Interpreter();
            _interpreters["16200"] = new CTe16200Interpreter();
            _interpreters["16210"] = new CTe16210Interpreter();
            _interpreters["17000"] = new CTe17000Interpreter();
            _interpreters["17100"] = new CTe17100Interpreter();
            _interpreters["17110"] = new CTe17110Interpreter();
            _interpreters["17200"] = new CTe17200Interpreter();
            _interpreters["17300"] = new CTe17300Interpreter();
            _interpreters["17310"] = new CTe17310Interpreter();
            _interpreters["18000"] = new CTe18000Interpreter();
            _interpreters["18050"] = new CTe18050Interpreter();
            _interpreters["18100"] = new CTe18100Interpreter();
            _interpreters["18110"] = new CTe18110Interpreter();
            _interpreters["18120"] = new CTe18120Interpreter();
            _interpreters["18123"] = new CTe18123Interpreter();
            _interpreters["18126"] = new CTe18126Interpreter();
            _interpreters["19000"] = new CTe19000Interpreter();
            _interpreters["19010"] = new CTe19010Interpreter();
            _interpreters["19020"] = new CTe19020Interpreter();
            _interpreters["20000"] = new CTe20000Interpreter();
            _interpreters["21000"] = new CTe21000Interpreter();
            _interpreters["21100"] = new CTe21100Interpreter();
            _interpreters["21200"] = new CTe21200Interpreter();
            _interpreters["21300"] = new CTe21300Interpreter();
            _interpreters["21400"] = new CTe21400Interpreter();
            _interpreters["21500"] = new CTe21500Interpreter();
            _interpreters["21600"] = new CTe21600Interpreter();
            _interpreters["21700"] = new CTe21700Interpreter();
            _interpreters["21800"] = new CTe21800Interpreter();
            _interpreters["21900"] = new CTe21900Interpreter();
            _interpreters["21910"] = new CTe21910Interpreter();
            _interpreters["21920"] = new CTe21920Interpreter();
            _interpreters["21922"] = new CTe21922Interpreter();
            _interpreters["21926"] = new CTe21926Interpreter();
            _interpreters["21928"] = new CTe21928Interpreter();
            _interpreters["21930"] = new CTe21930Interpreter();
            _interpreters["21932"] = new CTe21932Interpreter();
            _interpreters["21936"] = new CTe21936Interpreter();
            _interpreters["21938"] = new CTe21938Interpreter();
            _interpreters["21939"] = new CTe21939Interpreter();
            _interpreters["21940"] = new CTe21940Interpreter();
            _interpreters["21942"] = new CTe21942Interpreter();
            _interpreters["21946"] = new CTe21946Interpreter();
            _interpreters["21948"] = new CTe21948Interpreter();
            _interpreters["21949"] = new CTe21949Interpreter();
            _interpreters["21950"] = new CTe21950Interpreter();
            _interpreters["21985"] = new CTe21985Interpreter();
            _interpreters["21990"] = new CTe21990Interpreter();
            _interpreters["21995"] = new CTe21995Interpreter();
            _interpreters["22000"] = new CTe22000Interpreter();
            _interpreters["23000"] = new CTe23000Interpreter();
            _interpreters["24000"] = new CTe24000Interpreter();
            _interpreters["50000"] = new CTe50000Interpreter();
            _interpreters["50100"] = new CTe50100Interpreter();
            _interpreters["50110"] = new CTe50110Interpreter();
            _interpreters["50150"] = new CTe50150Interpreter();
            _interpreters["50160"] = new CTe50160Interpreter();
            _interpreters["50200"] = new CTe50200Interpreter();
            _interpreters["50210"] = new CTe50210Interpreter();
            _interpreters["50240"] = new CTe50240Interpreter();
            _interpreters["50250"] = new CTe50250Interpreter();
            _interpreters["50270"] = new CTe50270Interpreter();
            _interpreters["50271"] = new CTe50271Interpreter();
            _interpreters["50280"] = new CTe50280Interpreter();
            _interpreters["50290"] = new CTe50290Interpreter();
            _interpreters["50295"] = new CTe50295Interpreter();
            _interpreters["61000"] = new CTe61000Interpreter();
            _interpreters["61100"] = new CTe61100Interpreter();
            _interpreters["61150"] = new CTe61150Interpreter();
            _interpreters["61200"] = new CTe61200Interpreter();
            // From here on the keys carry letter suffixes. 00000, 00000C, 00000I and 00000CI
            // therefore each select a different interpreter class for the same digits.
            _interpreters["00000C"] = new CTe00000CancInterpreter();
            _interpreters["00010C"] = new CTe00010CancInterpreter();
            _interpreters["50000C"] = new CTe50000CancInterpreter();
            _interpreters["50100C"] = new CTe50100CancInterpreter();
            _interpreters["50150C"] = new CTe50150CancInterpreter();
            // This key and 110000CI below have six digits, unlike the five-digit keys used
            // everywhere else.
            _interpreters["110000C"] = new CTe110000CancInterpreter();
            _interpreters["00000I"] = new CTe00000InutInterpreter();
            _interpreters["00010I"] = new CTe00010InutInterpreter();
            _interpreters["00000CI"] = new CTe00000CanInuInterpreter();
            _interpreters["50000CI"] = new CTe50000CanInuInterpreter();
            _interpreters["50100CI"] = new CTe50100CanInuInterpreter();
            _interpreters["50150CI"] = new CTe50150CanInuInterpreter();
            _interpreters["110000CI"] = new CTe110000CanInuInterpreter();
        }

        /// <summary>
        /// Lock object for Instance. As a static field initializer it is set when the class is
        /// initialized, which is before any Instance read can use it.
        /// </summary>
        private static object _lock = new Object();
    }

    /// <summary>
    /// Validates the 00000 root line. It is the only shown interpreter that reads the children of
    /// ctx.NodeCheck, and the only one whose sole rule concerns the following line.
    /// </summary>
    internal class CTe00000Interpreter : AbstractInterpreter
    {
        public string DocumentNumber = string.Empty;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "00000";
            string node = "<CTeSimp>";

            // The cast assumes the checked node for this line is an InterpreterParentNodeLine. Any
            // other node type makes the cast throw InvalidCastException instead of producing a
            // TransformError.
            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;
            List<InterpreterNodeLine> first = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> second = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> remain = new List<InterpreterNodeLine>();

            //  split children into three lists
            foreach (var child in parent.Children)
            {
                // Each child is placed in exactly one list by its numeric LineNumber: 1 goes to
                // first, 10000 goes to second, and every other number goes to remain. Each list
                // keeps the parent's child order.
                switch (child.LineNumber)
                {
                    case 1:
                        first.Add(child);
                        break;
                    case 10000:
                        second.Add(child);
                        break;
                    default:
                        remain.Add(child);
                        break;
                }
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "10000";
            // IndexOf is a substring search, so ctx.Next passes when it occurs anywhere in the
            // allowed text; for Next 10000 it is found at 0. An empty Next is also found at
            // position 0, which is why the IsNullOrEmpty test is needed to reject a missing next
            // line.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // The error position is ctx.ActualLine + 1, for example 8 when ActualLine is 7.
                // The message is msgFailedLineNext followed by the allowed codes.
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            // -----------------
            return null;
        }
    }

    /// <summary>
    /// Validates the 10000 line for the &lt;ide&gt; node. It must sit under the root, appear once,
    /// come straight after 00000, and be followed by a line from its own block, 11000 or 12000.
    /// </summary>
    internal class CTe10000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "10000";
            string node = "<ide>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "00000";
            // Convert.ToInt32 turns the parent code into the number that LineNumber is compared
            // with. 00000 becomes 0, so the parent must have LineNumber 0. A node with no parent
            // fails before the comparison, because || stops at the null test.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                // msgMissingFather is used as a format string, with the expected parent code as
                // its argument.
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }

            ctx.CountLine(line);

            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", String.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "00000";
            // 00000 is the only accepted predecessor. A Previous of 11000, for example, is not
            // found, and the method returns the msgFailedLinePrevious error.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "10100;11000;12000;10200;10210";
            // The allowed codes are joined by semicolons and searched as one string. For Next
            // 12000, IndexOf returns 12 and the line passes; for Next 13000 it returns -1 and the
            // line fails.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            // Null tells the caller that every rule for this line passed.
            return null;
        }
    }

    /// <summary>
    /// Validates the optional 10100 line, which is also written to the &lt;ide&gt; node. It must be
    /// a child of 10000, appear at most once, and follow 10000 immediately.
    /// </summary>
    internal class CTe10100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "10100";
            string node = "<ide>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "10000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", String.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "10000";
            // Because 10000 is the only accepted predecessor, 10100 cannot come after 10200, 10210
            // or another 10100.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11000;12000;10200;10210";
            // nextLine is only the code quoted in the error message; nextLines alone decides
            // acceptance. A Next of 10200 therefore passes, even though a failure message would
            // name 12000.
            string nextLine = "12000";
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;

        }
    }

    /// <summary>
    /// Validates the 10200 line for the &lt;gCompraGov&gt; node. It belongs under 10000, may occur
    /// once, and may come after 10000 or 10100.
    /// </summary>
    internal class CTe10200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "10200";  
            string node = "<gCompraGov>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "10000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", String.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "10000;10100;10200";
            // For Previous 10100, IndexOf returns 6 and the check passes. For Previous 11000 it
            // returns -1, so 10200 cannot appear after the 11000 block has started.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "10201;10210;11000;12000";
            // A 10200 line may lead into a run of 10201 lines, or go straight on to 10210, 11000
            // or 12000.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            return null;
        }
    }

    /// <summary>
    /// Validates 10201 lines, which share the &lt;gCompraGov&gt; node name with 10200. Unlike most
    /// interpreters here it has no parent test and no count test, so any number of 10201 lines may
    /// appear in a row, as long as the run starts right after a 10200.
    /// </summary>
    internal class CTe10201Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "10201";
            string node = "<gCompraGov>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "10200;10201";
            // Accepting 10201 as its own predecessor is what lets the line repeat. In 10200,
            // 10201, 10201 the third line sees Previous 10201 at index 6 and passes.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "10201;10210;11000;12000";
            // The run ends when the next code is 10210, 11000 or 12000. Any other code after a
            // 10201 is reported as an error.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            return null;
        }
    }

    /// <summary>
    /// Validates 10210 lines for the &lt;gPagAntecipado&gt; node. There is no count test, so
    /// several may appear in a row under the same 10000 parent.
    /// </summary>
    internal class CTe10210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "10210\u00A0";
            string node = "<gPagAntecipado>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "10000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "10000;10100;10200;10201;10210";
            // Every earlier code of the 10000 block is accepted here, so 10210 can follow 10000
            // directly when the 10100 and 10200 lines are left out.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "10210;11000;12000";
            // After 10210 only another 10210, the 11000 block or 12000 may come. 10100 and 10200
            // cannot reappear once this line is reached.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            return null;

        }
    }

    /// <summary>
    /// Validates the optional 11000 line for the &lt;compl&gt; node. Like 10000, it sits directly
    /// under the root line and may occur once.
    /// </summary>
    internal class CTe11000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11000";
            string node = "<compl>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "00000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "10000;10100;10200;10201;10210";
            // Any line from the 10000 block may precede 11000, so 11000 can start right after that
            // block whichever of its optional lines were present.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11110;11200;11300;12000";
            string nextLine = "11300";
            // As in 10100, only nextLines decides acceptance. For Next 12000, IndexOf returns 18
            // and the line passes, while the failure message would quote 11300.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;
        }
    }

    /// <summary>
    /// Validates the 11110 line for the &lt;fluxo&gt; node. It must be a child of 11000, may occur
    /// once, and must come directly after 11000.
    /// </summary>
    internal class CTe11110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11110";
            string node = "<fluxo>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "11000";
            // With 11000 as the only accepted predecessor, 11110 must come before any 11200 or
            // 11300 line of the same block.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11111;11200;11300;12000";
            string nextLine = "11300";
            // 11111 appears only in the next-line lists of 11110 and of 11111 itself, so pass
            // lines can exist only directly after 11110 or after another pass line.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;
        }
    }

    /// <summary>
    /// Validates 11111 lines for the &lt;pass&gt; node. They must be children of 11110, and with no
    /// count test any number of them may follow one another.
    /// </summary>
    internal class CTe11111Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11111";
            string node = "<pass>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "11110";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SEM VALIDACAO DE SÓ UMA VEZ POSSIVEL
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "11111;11110";
            // In the sequence 11000, 11110, 11111, 11111, both 11111 lines pass: the first sees
            // Previous 11110 at index 6, and the second sees 11111 at index 0.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11111;11200;11300;12000";
            string nextLine = "12000";
            // After the last 11111 line, the layout may move on to 11200, to 11300, or straight to
            // 12000.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;
        }
    }

    /// <summary>
    /// Validates 11200 lines for the &lt;ObsCont&gt; node. They are children of 11000 and have no
    /// count test, so they may repeat.
    /// </summary>
    internal class CTe11200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11200";
            string node = "<ObsCont>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "11200;11111;11110;11000";
            // 11200 may follow 11000 directly, come after the optional 11110 and 11111 lines, or
            // follow another 11200.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11200;11300;12000";
            string nextLine = "12000";
            // Once 11200 lines have started, only another 11200, an 11300 or 12000 may come next.
            // An 11110 or 11111 cannot appear after them.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;

        }
    }

    /// <summary>
    /// Validates 11300 lines for the &lt;ObsFisco&gt; node, the last group accepted under 11000.
    /// They have no count test, so they may repeat.
    /// </summary>
    internal class CTe11300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11300";
            string node = "<ObsFisco>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "11300;11200;11111;11110;11000";
            // Every code of the 11000 block is an accepted predecessor, so 11300 may follow any of
            // that block's optional lines.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "11300;12000";
            string nextLine = "12000";
            // Only 11300 or 12000 may follow, so the 11000 block has to end with the 12000 line.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            return null;

        }

    }

    /// <summary>
    /// Validates the 12000 line for the &lt;emit&gt; node. It sits directly under the root line and
    /// may appear at most once.
    /// </summary>
    internal class CTe12000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "12000";
            string node = "<emit>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "00000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "11300;11200;11111;11110;11000;10100;10200;10201;10210;10000";
            // This predecessor list holds every code that the shown interpreters accept before
            // 12000. The line therefore passes whether or not the 11000 block was present;
            // Previous 10000, found at the end of the text, is also accepted.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "12010";
            // Exactly one code may follow 12000: the next line must be 12010.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLines);
                return tr;
            }
            return null;

        }
    }

    /// <summary>
    /// Validates 12010 for the &lt;enderEmit&gt; node, a single child of 12000 that must come
    /// immediately after it.
    /// </summary>
    internal class CTe12010Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "12010";
            string node = "<enderEmit>";
            // -----------------
            // OBRIGATORIEDADE DA LINHA: PAI OBRIGATORIO
            string conPaiFatherLine = "12000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(conPaiFatherLine))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, /*codigo da linha pai*/conPaiFatherLine));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: SÓ UMA VEZ POSSIVEL
            if (ctx.CountLine(line) > 1)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
                return tr;
            }
            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA ANTERIOR
            string previousLine = "12000";
            // 12000 is the only accepted predecessor of 12010, and 12010 is the only accepted
            // successor of 12000, so the two lines always appear as an adjacent pair.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previousLine);
                return tr;
            }

            // -----------------
            // OBRIGATORIEDADE DA LINHA: LINHA POSTERIOR
            string nextLines = "13000";
            string nextLine = "13000";
            // nextLines and nextLine hold the same code, so the test and the message agree: the
            // line after 12010 must be 13000.
            if (nextLines.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                TransformError tr = new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + nextLine);
                return tr;
            }
            // Null means 12010 met the parent, count, previous-line and next-line rules above.
            return null;

        }
    }
}
