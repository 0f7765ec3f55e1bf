using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;


namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    /// <summary>
    /// Checks line 50260 (&lt;ContingencyPrinterKey&gt;). Its parent must be 50000, the line before
    /// must be 50000 or a listed sibling, and the next line must be in the allowed list.
    /// </summary>
    class CTe50260Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        /// <summary>
        /// Returns null when the line fits. Otherwise the first failing check wins, in the order
        /// parent, previous, next, so only one error is reported per line.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50260";
            String node = "<ContingencyPrinterKey>";
            // Convert.ToInt32 turns "50000" into 50000 for comparison with the parent's numeric
            // LineNumber. A line with no parent fails the same test.
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                                          line,
                                          node,
                                          "",
                                          String.Format(InterpreterHelper.msgRepetLineNfe, line));
            }

            // Verifica se a linha anterior esta no formato correto
            String linePrevious = "50000";
            // 50260 may follow 50000 or any listed sibling up to 50250.
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250";

            // IndexOf runs a substring search over the whole semicolon list, not an exact match on
            // one entry. A shorter code such as "5000" is found inside "50000" and passes, and a
            // duplicated entry in the list has no effect.
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        "10260",
                        "<ContingencyPrinterKey>",
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;50270;50271;50280;50290;50295;610000";

            // There is no IsNullOrEmpty test here, so an empty Next passes because IndexOf returns
            // 0. That is why the optional-next message is used.
            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        "10260",
                        "<ContingencyPrinterKey>",
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 50270 (&lt;NaoImprimirDocumento&gt;) under parent 50000. Its successor list is
    /// shorter than that of 50260 and does not include 50271.
    /// </summary>
    class CTe50270Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50270";
            String node = "<NaoImprimirDocumento>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                                          line,
                                          node,
                                          "",
                                          string.Format(InterpreterHelper.msgRepetLineNfe, line));

            }

            // Verifica se a linha anterior esta no formato correto
            String linePrevious = "50000";
            // These are the same predecessors as for 50260 plus 50260 itself, so 50270 can come
            // directly after the contingency printer key.
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250;50260";

            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;50280;50290;50295;61000";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 50271 (&lt;BloquearImpressao&gt;) under parent 50000, with the same predecessor
    /// and successor lists as 50270.
    /// </summary>
    class CTe50271Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50271";
            String node = "<BloquearImpressao>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                                          line,
                                          node,
                                          "",
                                          string.Format(InterpreterHelper.msgRepetLineNfe, line));

            }

            // Verifica se a linha anterior esta no formato correto
            String linePrevious = "50000";
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250;50260";

            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;50280;50290;50295;61000";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 50280 (&lt;ePrintServerAddress&gt;). Besides order, the only limit is that
    /// CountLine finds it at most once.
    /// </summary>
    class CTe50280Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50280";
            String node = "<ePrintServerAddress>";

            // Verifica se a linha atual esta no formato correto
            if (ctx.CountLine(line) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                    line,
                    node,
                    "",
                    String.Format(InterpreterHelper.msgRepetLineNfe, line));

            }
            // Verifica se a linha anterior esta no formato correto
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271";
            String linePrevious = "50000";

            // Predecessors are 50000 and its children up to 50271.
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;61000";

            // Only 10000 or 61000 may follow, so none of the other 50000 children listed here can
            // come after 50280.
            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 50290 (&lt;BaseForm&gt;) under parent 50000. A wrong parent reports a
    /// missing-father error naming 50000.
    /// </summary>
    class CTe50290Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50290";
            String node = "<BaseForm>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgMissingFather, father));

            }
            // Verifica se a linha anterior esta no formato correto
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210";
            String linePrevious = "50000";

            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;61000";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 50295 (&lt;RespTecContingencias&gt;) under parent 50000. It lists itself as both
    /// predecessor and successor, so consecutive 50295 lines are accepted with no count limit.
    /// </summary>
    class CTe50295Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "50295";
            String node = "<RespTecContingencias>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgMissingFather, father));

            }

            // Verifica se a linha anterior esta no formato correto
            String linesPrevious = "50000;50100;50110;50150;50160;50200;50210;50295";
            String linePrevious = "50000";

            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;50295;61000";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 61000 (&lt;documento&gt;), which must sit under 11000 and be followed by 61100.
    /// </summary>
    class CTe61000Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "61000";
            String node = "<documento>";
            String father = "11000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // Verifica se a linha anterior esta no formato correto
            String linesPrevious = "16000;16210;17100;17200;18000;18050;18100;18110;18120;18123;18126;19310;19320;19330;19332;19336;20000;20500;20510;22000;22050;22100,23000;24100;24120;24145;24160;24190;24200;24210;24300;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61150;61200";
            String linePrevious = "16000;17100;18000;20000;24100;24120;24145;24160;24190;24200;24210";

            // The test uses linesPrevious. linePrevious only feeds the error message, so it names
            // fewer codes than are accepted.
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                    line,
                    node,
                    "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "61100";

            // An empty Next makes IndexOf return 0, so the IsNullOrEmpty test is what stops 61000
            // from being the last line. With both tests, 61100 is the only accepted successor.
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 61100 (&lt;formulario&gt;). Its parent is 61000, it must come directly after
    /// 61000, and it must always be followed by 61150.
    /// </summary>
    class CTe61100Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "61100";
            String node = "<formulario>";
            String father = "61000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }
            // Verifica se a linha anterior esta no formato correto
            String linePrevious = "61000";

            // A single code serves as the list, so the substring rule still applies. Any Previous
            // contained in "61000", such as "6100", passes.
            if (linePrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            String lineNext = "61150";

            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext);
            }
            return null;

        }

        #endregion
    }

    /// <summary>
    /// Checks line 61150 (&lt;codigobarra&gt;) under 61000. It may repeat back to back and may be
    /// followed by 61200, a new 61000 or 10000.
    /// </summary>
    class CTe61150Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "61150";
            String node = "<codigobarra>";
            String father = "61000";
            // tagRegister only names the expected predecessor in the message. The test uses
            // linesRegister, which also accepts another 61150.
            String tagRegister = "61100";
            String linesRegister = "61100;61150";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgMissingFather, father));

            }
            // Verifica se a linha anterior esta no formato correto

            if (linesRegister.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + tagRegister);
            }
            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;61000;61150;61200";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks line 61200 under 61000. It carries no node name, so its errors report an empty node.
    /// </summary>
    class CTe61200Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "61200";
            String father = "61000";
            String tagRegister = "61150";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        "",
                        "",
                        string.Format(InterpreterHelper.msgMissingFather, father));

            }
            // 61200 follows 61150 or another 61200, and the message names 61150.
            String linesPrevious = "61150;61200";

            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        "",
                        "",
                        InterpreterHelper.msgFailedLinePrevious + tagRegister);
            }
            // Verifica se a próxima linha esta no formato correto
            String lineNext = "10000;61000;61200";

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        "",
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

        #endregion
    }

    // Estrutura para CTE de Cancelamento
    #region Interpretadores CTE Cancelamento

    class CTe00000CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        /// <summary>
        /// Checks header 00000 of a cancellation (&lt;cancCTe&gt;). It may appear at most once, and
        /// 00010 must follow it.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String lineNext = "00010C";
            String line = "00000";
            String node = "<cancCTe>";

            // CountLine gets the code without its first character: "00000".Substring(1) is "0000".
            // A second line counted under that key is reported as a repeat.
            if (ctx.CountLine(line.Substring(1)) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Next must be non-empty and occur in "00010C". The message strips the C, so the user
            // is told to follow with "00010".
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext.Replace("C", ""));
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 00010 (&lt;infCanc&gt;) in a cancellation. Its parent is 00000, it may appear at most
    /// once, and it must come right after 00000 and be followed by 50000 or 110000.
    /// </summary>
    class CTe00010CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "00010";
            String previousLine = "00000C";
            // Entries carry a C suffix, but IndexOf still matches a Next without it, such as
            // "50000", as a substring.
            String lineNext = "50000C;110000C";
            String node = "<infCanc>";
            // "00000" parses to 0, so the parent's LineNumber must be 0.
            String father = "00000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // "00010".Substring(1) is "0010". A second line counted under that key is a repeat
            // error.
            if (ctx.CountLine(line.Substring(1)) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                     line,
                     node,
                     "",
                     InterpreterHelper.msgFailedLinePrevious + previousLine.Replace("C", ""));
            }

            // Verifica se a próxima linha esta no formato correto
            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 50000 (&lt;dadosAdic&gt;) in a cancellation. Its parent is 00000, it may appear at
    /// most once, and it must come right after 00010 and be followed by 50100 or 50150.
    /// </summary>
    class CTe50000CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "50000";
            String previousLine = "00010C";
            String lineNext = "50100C;50150C";
            String node = "<dadosAdic>";
            String father = "00000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // Counted under the full code "50000", the key the 50000 lines are counted under.
            if (ctx.CountLine(line) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                    line,
                    node,
                    "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine.Replace("C", ""));
            }

            // Verifica se a próxima linha esta no formato correto
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext.Replace("C", ""));
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 50100 (&lt;B2B&gt;) in a cancellation. It may repeat back to back with no count
    /// limit, and a wrong predecessor is reported by naming the parent 50000.
    /// </summary>
    class CTe50100CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50100";
            String previousLines = "50000C;50100C";
            // 110000 is listed here, so 50100 may be the last entry before the time-limit line.
            String lineNext = "50100C;50150C;110000C";
            String node = "<B2B>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }
            // Verifica se a linha anterior esta no formato correto
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + father);
            }

            // Verifica se a próxima linha esta no formato correto
            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 50150 (&lt;B2BDirectory&gt;) in a cancellation, under parent 50000.
    /// </summary>
    class CTe50150CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50150";
            String previousLines = "50000C;50100C;50150C";
            // The next-line test below only runs when Next is non-empty, so 50150 may be the final
            // line. Otherwise it must be followed by another 50150 or by 110000.
            String lineNext = "50150C;110000C";
            String node = "<B2BDirectory>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // Unlike the 00000 and 00010 checks, the full code goes to CountLine here. Up to ten
            // 50150 lines are accepted, and the eleventh and later report a repeat.
            if (ctx.CountLine(line) > 10)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + father);
            }

            // Verifica se a próxima linha esta no formato correto
            if (!String.IsNullOrEmpty(ctx.Next) && lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 110000 (&lt;tempoLimite&gt;) in a cancellation. There is no parent check, and the
    /// line must close the file.
    /// </summary>
    class CTe110000CancInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "110000";
            // 110000 may follow 00010, 50100 or 50150, and it must be the final line: any
            // non-empty Next is an error.
            String previousLines = "00010C;50100C;50150C";
            String linePrevious = "00010";
            String node = "<tempoLimite>";

            // Verifica se a linha atual esta no formato correto
            if (ctx.CountLine(line) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + linePrevious);
            }

            // Verifica se a próxima linha esta no formato correto
            if (!String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedAfterLastLine);
            }
            return null;
        }

        #endregion
    }
    #endregion

    // Estrutura para CTE de Inutilização
    #region Interpretadores CTE Inutilização

    class CTe00000InutInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        /// <summary>
        /// Checks header 00000 of a voiding file (&lt;inutCTe&gt;). It may appear at most once and
        /// may be followed only by 00010.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String lineNext = "";
            String line = "00000";
            String node = "<inutCTe>";

            if (ctx.CountLine(line.Substring(1)) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            lineNext = "00010I";
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext.Replace("I", ""));
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 00010 (&lt;infInut&gt;) in a voiding file. Its parent is 00000, it may appear at most
    /// once, and it must come right after 00000. The line after it is not checked.
    /// </summary>
    class CTe00010InutInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "00010";
            String previousLines = "00000I";
            String node = "<infInut>";
            String father = "00000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // "00010".Substring(1) is "0010", the key CountLine is given for this line.
            if (ctx.CountLine(line.Substring(1)) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + previousLines.Replace("I", ""));
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks header 00000 of the combined structure (&lt;cteCancInut&gt;). It may appear at most
    /// once. The next line must be 50000 or 110000, and an empty Next passes because IndexOf
    /// returns 0.
    /// </summary>
    class CTe00000CanInuInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "00000";
            String lineNext = "50000CI;110000CI";
            String node = "<cteCancInut>";

            if (ctx.CountLine(line.Substring(1)) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 50000 (&lt;dadosAdic&gt;) under header 00000 in the combined structure. It must come
    /// right after 00000 and be followed by 50100 or 50150.
    /// </summary>
    class CTe50000CanInuInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String line = "50000";
            // For the message, "00000CI".Replace("CI", "") gives "00000".
            String previousLine = "00000CI";
            // Replace("CI", "") turns this list into "50100;50150" for the message. With IndexOf,
            // a Next without the suffix, such as "50100", still matches as a substring.
            String lineNext = "50100CI;50150CI";
            String node = "<dadosAdic>";
            String father = "00000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }

            // Counted under the full code "50000", the key the 50000 lines are counted under.
            if (ctx.CountLine(line) > 1)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Verifica se a linha anterior esta no formato correto
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + previousLine.Replace("CI", ""));
            }

            // Verifica se a próxima linha esta no formato correto
            if (lineNext.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineNext + lineNext.Replace("CI", ""));
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Checks 50100 (&lt;B2B&gt;) in the combined structure. It may repeat back to back and may be
    /// followed by 50150 or 110000.
    /// </summary>
    class CTe50100CanInuInterpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            String line = "50100";
            String previousLines = "50000CI;50100CI";
            String lineNext = "50100CI;50150CI;110000CI";
            String node = "<B2B>";
            String father = "50000";

            // Verifica se a linha atual esta no formato correto
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        String.Format(InterpreterHelper.msgMissingFather, father));

            }
            // Verifica se a linha anterior esta no formato correto
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLinePrevious + father);
            }

            // Verifica se a próxima linha esta no formato correto
            if (lineNext.IndexOf(ctx.Next) < 0)
            {
                // Retorna erro no processamento da estrutura
                return new TransformError(ctx.ActualLine + 1,
                        line,
                        node,
                        "",
                        InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }

        #endregion
    }
    #endregion
}
