/*
 * Checks where each five-digit line code may appear in a text input that is being converted to
 * XML. A singleton factory maps each code to an interpreter. Each interpreter's Check reads the
 * InterpreterContext (previous and next line codes, current line, node under check and its parent,
 * line counts) and returns a TransformError for the first rule broken, or null when the line is
 * acceptable. Allowed neighbours are kept as semicolon-separated code strings and tested with
 * string.IndexOf, so a code passes when it occurs anywhere in the string. Container lines such as
 * 00000 and 11000 also sort their node's children by line number and pass those groups to
 * InterpreterHelper checks.
 */
using System;
using System.Collections.Generic;
using JalvaTecSolutions.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    public class CTeOSInterpreterFactory300 : AbstractInterpreterFactory
    {
        #region Singleton
        /// <summary>
        /// Created lazily by the Instance getter on first access and then reused for every later
        /// access.
        /// </summary>
        static CTeOSInterpreterFactory300 _instance;
        /// <summary>
        /// Guards the null test and the creation together, so callers that race on first access
        /// still get one shared instance.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Protected, so outside code obtains the factory through Instance, while subclasses can
        /// still call it.
        /// </summary>
        protected CTeOSInterpreterFactory300()
            : base()
        { }

        public static CTeOSInterpreterFactory300 Instance
        {
            get
            {
                // The lock is taken on every read, not only on the first one that creates the
                // instance.
                lock (_lock)
                    return (_instance ?? (_instance = new CTeOSInterpreterFactory300()));
            }
        }

        /// <summary>
        /// Fills the base-class _interpreters table, keyed by the zero-padded five-digit code
        /// strings that the interpreters themselves compare against. Each call creates new
        /// interpreter objects for these keys.
        /// </summary>
        public override void RegisterAll()
        {
            _interpreters["00000"] = new CTe00000Interpreter();
            _interpreters["00001"] = new CTe00001Interpreter();
            _interpreters["10000"] = new CTe10000Interpreter();
            _interpreters["11000"] = new CTe11000Interpreter();
            _interpreters["11100"] = new CTe11100Interpreter();
            _interpreters["11110"] = new CTe11110Interpreter();
            _interpreters["11200"] = new CTe11200Interpreter();
            _interpreters["11300"] = new CTe11300Interpreter();
            _interpreters["11340"] = new CTe11340Interpreter();
            _interpreters["11350"] = new CTe11350Interpreter();
            _interpreters["12000"] = new CTe12000Interpreter();
            _interpreters["12010"] = new CTe12010Interpreter();
            _interpreters["12500"] = new CTe12500Interpreter();
            _interpreters["12510"] = new CTe12510Interpreter();
            _interpreters["13000"] = new CTe13000Interpreter();
            _interpreters["14000"] = new CTe14000Interpreter();
            _interpreters["14100"] = new CTe14100Interpreter();
            _interpreters["14120"] = new CTe14120Interpreter();
            _interpreters["14145"] = new CTe14145Interpreter();
            _interpreters["14190"] = new CTe14190Interpreter();
            _interpreters["14200"] = new CTe14200Interpreter();
            _interpreters["14210"] = new CTe14210Interpreter();
            _interpreters["14300"] = new CTe14300Interpreter();
            _interpreters["14400"] = new CTe14400Interpreter();
            _interpreters["14500"] = new CTe14500Interpreter();
            _interpreters["15000"] = new CTe15000Interpreter();
            _interpreters["15100"] = new CTe15100Interpreter();
            _interpreters["15110"] = new CTe15110Interpreter();
            _interpreters["15200"] = new CTe15200Interpreter();
            _interpreters["15300"] = new CTe15300Interpreter();
            _interpreters["15400"] = new CTe15400Interpreter();
            _interpreters["16000"] = new CTe16000Interpreter();
            _interpreters["16200"] = new CTe16200Interpreter();
            _interpreters["16400"] = new CTe16400Interpreter();
            _interpreters["17000"] = new CTe17000Interpreter();
            _interpreters["22000"] = new CTe22000Interpreter();
            _interpreters["22100"] = new CTe22100Interpreter();
            _interpreters["22200"] = new CTe22200Interpreter();
            _interpreters["22230"] = new CTe22230Interpreter();
            _interpreters["22260"] = new CTe22260Interpreter();
            _interpreters["23100"] = new CTe23100Interpreter();
            _interpreters["23200"] = new CTe23200Interpreter();
            _interpreters["24000"] = new CTe24000Interpreter();
            _interpreters["25000"] = new CTe25000Interpreter();
            _interpreters["25500"] = new CTe25500Interpreter();
            _interpreters["26000"] = new CTe26000Interpreter();
            // The 50000-range and 61000-range codes go into the same table as the main CTe lines.
            _interpreters["50000"] = new CTe50000Interpreter();
            _interpreters["50100"] = new CTe50100Interpreter();
            _interpreters["50110"] = new CTe50110Interpreter();
            _interpreters["50150"] = new CTe50150Interpreter();
            _interpreters["50160"] = new CTe50160Interpreter();
            _interpreters["50200"] = new CTe50200Interpreter();
            _interpreters["50240"] = new CTe50240Interpreter();
            _interpreters["50250"] = new CTe50250Interpreter();
            _interpreters["50260"] = new CTe50260Interpreter();
            _interpreters["50270"] = new CTe50270Interpreter();
            _interpreters["50271"] = new CTe50271Interpreter();
            _interpreters["50280"] = new CTe50280Interpreter();
            _interpreters["50290"] = new CTe50290Interpreter();
            _interpreters["61000"] = new CTe61000Interpreter();
            _interpreters["61100"] = new CTe61100Interpreter();
            _interpreters["61150"] = new CTe61150Interpreter();
            _interpreters["61200"] = new CTe61200Interpreter();


        }
        #endregion
    }

    #region CTe  Interpretadores
    /// <summary>
    /// Interpreta os dados contidos no segmento de enviCTe
    /// </summary>
    internal class CTe00000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "00000",
                tag = "<enviCTe>";

            // The node under check is cast to a parent node so its Children can be scanned; a node
            // of another type makes this cast throw InvalidCastException.
            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lista1 = new List<InterpreterNodeLine>(),
                                       lista2 = new List<InterpreterNodeLine>(),
                                       lista3 = new List<InterpreterNodeLine>();

            foreach (InterpreterNodeLine ctxNode in parent.Children)
            {
                // LineNumber is an integer, so code "00001" arrives here as 1 and "10000" as
                // 10000.
                switch (ctxNode.LineNumber)
                {
                    case 1:
                        lista1.Add(ctxNode);
                        break;
                    case 10000:
                        lista2.Add(ctxNode);
                        break;
                    default:
                        lista3.Add(ctxNode);
                        break;
                }
            }
            List<string> lstNames = new List<string>();
            List<List<InterpreterNodeLine>> lstLista = new List<List<InterpreterNodeLine>>();
            
            // The children with line number 1 are the <idLote> lines whose repetition is checked.
            InterpreterHelper.VerifyInvalidRepetition(ctx, lista1, "<idLote>");

            // Only the group of children that are neither 1 nor 10000 goes to the choice check,
            // with a blank name and "00001;10000" as the message text.
            lstLista.Add(lista3);
            lstNames.Add("");

            string msgxx = "00001;10000";
            InterpreterHelper.VerifyIvalidChoiceAnother(ctx, parent, lstLista, lstNames, msgxx);

            string xxx = "00001";

            // The next line must be 00001. IndexOf("") returns 0, so an empty Next would pass the
            // first test; the explicit "".Equals test reports it instead.
            if (xxx.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + xxx);

            return null;
        }
    }

    /// <summary>
    /// Interpreta os dados contidos no segmento de idLote
    /// </summary>
    internal class CTe00001Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string next = "00000";

            if (next.IndexOf(ctx.Previous) < 0)
                if (ctx.ActualLine == 1)
                    return new TransformError(ctx.ActualLine, "00001",  "<idLote>", "", InterpreterHelper.msgFailedLineNext + next);

            next = "10000";

            if (next.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + next);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de 10000
    /// </summary>
    internal class CTe10000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Empty unless something assigns it; its value is published to the engine each time Check
        /// runs.
        /// </summary>
        public string DocumentNumber = String.Empty;
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Assigned before any rule is tested, so the engine-wide static is updated even when
            // this check then fails. Because it is static, every engine instance sees the same
            // value.
            AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber; //<---- Coloca o campo com o numero do documento no engine

            string line = "10000",
               tag = "<CTe>";

            string anterior = "00001";

            string next = anterior;

            // As with 00001, the predecessor is enforced only at one position, here ActualLine 2.
            if (anterior.IndexOf(ctx.Previous) < 0)
                if (ctx.ActualLine == 2)
                    return new TransformError(ctx.ActualLine, line, tag, "", InterpreterHelper.msgFailedLinePrevious + anterior);

            anterior = "11000";

            next = anterior;

            // The line after 10000 must be 11000, and an empty Next is rejected.
            if (anterior.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + next);

            return null;
        }
    }

    /// <summary>
    /// Interpreta os dados contidos no segmento de infCte
    /// </summary>
    internal class CTe11000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11000",
               tag = "<infCte>",
               msg;

            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lista1 = new List<InterpreterNodeLine>(),
                                       lista2 = new List<InterpreterNodeLine>();


            foreach (InterpreterNodeLine ctxNode in parent.Children)
            {
                // Only the 15000 (<infCTeNorm>) and 25000 (<infCTeAnuEnt>) children are collected;
                // all other children are ignored by these checks.
                switch (ctxNode.LineNumber)
                {
                    case 15000:
                        lista1.Add(ctxNode);
                        break;
                    case 25000:
                        lista2.Add(ctxNode);
                        break;
                }
            }

            List<string> lstNames = new List<string>();
            List<List<InterpreterNodeLine>> lstLista = new List<List<InterpreterNodeLine>>();

            InterpreterHelper.VerifyInvalidRepetition(ctx, lista1, "<infCTeNorm>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lista2, "<infCTeAnuEnt>");

            // The two groups and their names are added in the same order, so index 0 pairs lista1
            // with "<infCTeNorm>" and index 1 pairs lista2 with "<infCTeAnuEnt>".
            lstLista.Add(lista1);
            lstLista.Add(lista2);
            lstNames.Add("<infCTeNorm>");
            lstNames.Add("<infCTeAnuEnt>");

            string msgxx = "15000;23000";
            InterpreterHelper.VerifyIvalidChoice(ctx, parent, lstLista, lstNames, msgxx);

            string anterior = "10000";
            msg = anterior;
            // 11000 may only directly follow 10000.
            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + anterior);

            // A second 11000 line makes CountLine return 2, which fails here even when its
            // neighbours are valid.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, line));

            anterior = "11100";

            msg = anterior;

            // 11000 must be followed by 11100 (<ide>).
            if (anterior.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }

    /// <summary>
    /// Interpreta os dados contidos no segmento de ide
    /// </summary>
    internal class CTe11100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11100",
               tag = "<ide>";

            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;

            string anterior = "11000",
                   proximo = "11110;11200;11300;12000";

            // 11100 must come straight after 11000, and its successor must be one of 11110, 11200,
            // 11300 or 12000.
            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + anterior);

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + proximo);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de infPercurso
    /// </summary>
    internal class CTe11110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11110",
               tag = "<infPercurso>";
            string msg;

            // Up to 25 11110 lines (<infPercurso>) are allowed, as many as the reader takes; 11110
            // is accepted as its own predecessor and successor.
            if (ctx.CountLine(line) > 25)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, line));

            string anterior = "11100;11110";

            msg = anterior;

            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + msg);

            // Another 11110 or any of the following codes is accepted, but the error text names
            // only 12000.
            string proximo = "11110;11200;11300;12000";

            msg = "12000";

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de ide
    /// </summary>
    internal class CTe11200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11200",
               tag = "<ide>";
            string msg;

            // 11200 may appear at most once.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, line));

            // The trailing semicolon does not change which codes match.
            string anterior = "11100;11110;";

            msg = anterior;

            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + msg);

            // 11110 is not in this list, so every 11110 line must come before 11200.
            string proximo = "11300;12000";

            msg = "12000";

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }

    /// <summary>
    /// Interpreta os dados contidos no segmento de compl
    /// </summary>
    internal class CTe11300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11300",
               tag = "<compl>";
            string msg;

            // 11300 may appear at most once, after 11100, 11110 or 11200.
            if (ctx.CountLine(line) > 1)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, line));

            string anterior = "11100;11110;11200";

            msg = anterior;

            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + msg);

            // The accepted successors are 11340, 11350 or 12000; the error text names 12000 alone.
            string proximo = "11340;11350;12000";

            msg = "12000";

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }

    /// <summary>
    /// Interpreta os dados contidos no segmento de ObsCont
    /// </summary>
    internal class CTe11340Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11340",
               tag = "<ObsCont>",
               father = "11300",
               msg;

            // The node's parent must be the 11300 line: Convert.ToInt32("11300") gives 11300,
            // which is compared with Parent.LineNumber. A node with no parent also fails.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            // The list includes 11340 itself, so several ObsCont lines may follow one another. The
            // error text names only 11300.
            string anterior = "11300;11340";

            msg = "11300";

            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + msg);

            // 11340 can be followed by another 11340, then 11350 or 12000.
            string proximo = "11340;11350;12000";

            msg = "12000";

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }


    /// <summary>
    /// Interpreta os dados contidos no segmento de ObsFisco
    /// </summary>
    internal class CTe11350Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11350",
               tag = "<ObsFisco>",
               father = "11300",
               msg;

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgMissingFather, father));

            // ObsFisco may follow 11300, an ObsCont line, or another ObsFisco line.
            string anterior = "11300;11340;11350";

            msg = "11300";

            if (anterior.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + msg);

            // 11340 is not an accepted successor, so every ObsCont line must come before the first
            // ObsFisco line under the same 11300.
            string proximo = "11350;12000";

            msg = "12000";

            if (proximo.IndexOf(ctx.Next) < 0 || "".Equals(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + msg);

            return null;
        }
    }

        #endregion
}
