/*
 * Validates where each record of a line-coded text file may sit before conversion to XML, with one
 * interpreter per line code overriding Check. Check reads an InterpreterContext that holds the
 * node being checked (with its parent), the previous and next line codes and the current line
 * index. Every Check applies three rules in a fixed order: the parent must carry one specific
 * code, the previous code must occur in an allowed list, and the next code must be non-empty and
 * occur in a second list. The first rule broken yields a TransformError; if none is broken, Check
 * returns null. Several lists contain the record's own code, which lets that record repeat on
 * consecutive lines, and each next-list chains into the lists of the records that may follow.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// - 14478 - vIBS
    /// </summary>
    class CTe14478Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Gets its result from the three checks in order, so a wrong parent is reported even when
        /// the neighbours are also wrong. The error carries ActualLine plus one, the code 14478,
        /// the tag text and a message built from InterpreterHelper.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // err and lineTag only fill in the error object and have no effect on which lines
            // pass.
            string err = "14478";
            string lineTag = "<vIBS>";

            // The parent code is kept as text and converted with Convert.ToInt32 for comparison
            // with the integer LineNumber. A node with no parent fails the same way as one with
            // the wrong parent, and msgMissingFather is formatted with the expected code.
            string needFather = "14460";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Membership is a substring search in the semicolon-joined list. Example: Previous
            // "14474" is found at index 12 (third six-character entry), so the check passes. A
            // code absent from the list gives -1, and the message appends the whole list.
            string needLine = "14470;14472;14474;14476";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // A following line is required: IsNullOrEmpty rejects an empty Next, which IndexOf
            // alone would accept, since searching for an empty string returns 0. Only 14480 may
            // follow this record.
            needLine = "14480";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            // null tells the caller the line's position is valid.
            return null;
        }
    }

    /// <summary>
    /// - 14480 - gCBS
    /// </summary>
    class CTe14480Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Same three checks as the other interpreters. Because 14478 is the only accepted previous
        /// code, this record cannot start the group on its own.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14480";
            string lineTag = "<gCBS>";

            string needFather = "14460";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14478" matches at index 0, so the check passes; Previous "14476"
            // returns -1 and fails.
            string needLine = "14478";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Example: Next "15000" matches at index 48, the ninth entry, so the check passes.
            // Every later code is also listed, so any of 14482 to 14490 may be skipped.
            needLine = "14482;14484;14486;14488;14490;14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14482 - gDif
    /// </summary>
    class CTe14482Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Nested one level deeper than 14480: its node's parent must be 14480. Its lines must also
        /// come directly after 14480, since that is the only accepted previous code.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14482";
            string lineTag = "<gDif>";

            string needFather = "14480";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            string needLine = "14480";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // This is the next-list of 14480 minus 14482, so 14482 cannot repeat on the following
            // line.
            needLine = "14484;14486;14488;14490;14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14484 - gDevTrib
    /// </summary>
    class CTe14484Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// The accepted previous codes grow by one step (14480, then 14482) while the next-list
        /// drops 14484 itself. Together these keep the group in ascending code order with no
        /// repeats.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14484";
            string lineTag = "<gDevTrib>";

            string needFather = "14480";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14482" is found at index 6, so 14484 may follow either 14480
            // directly or 14482.
            string needLine = "14480;14482";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Everything from 14486 on is accepted, so the remaining records of the group may be
            // skipped.
            needLine = "14486;14488;14490;14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14486 - gRed
    /// </summary>
    class CTe14486Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Continues the ascending pattern: the parent must be 14480, any of 14480, 14482 or 14484
        /// may come before, and only codes after 14486 may follow.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14486";
            string lineTag = "<gRed>";

            string needFather = "14480";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14484" sits at index 12 and passes; Previous "14486" is absent,
            // so two consecutive 14486 lines are rejected.
            string needLine = "14480;14482;14484";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Example: Next "14900" is found at index 24, so a payment-group line may follow
            // directly.
            needLine = "14488;14490;14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14488 - gALCZFMCBS
    /// </summary>
    class CTe14488Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Last record nested under 14480. It accepts every earlier code of that group as its
        /// predecessor.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14488";
            string lineTag = "<gALCZFMCBS>";

            string needFather = "14480";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14486" is found at index 18 and passes.
            string needLine = "14480;14482;14484;14486";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // 14488 itself is missing here, so this record occurs at most once in a row.
            needLine = "14490;14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14490 - gTribRegular
    /// </summary>
    class CTe14490Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Same check sequence as the records above, but the expected parent is 14460, the same
        /// parent 14480 requires. The record therefore sits beside 14480 in the node tree even
        /// though it follows 14480's children in the file.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14490";
            string lineTag = "<gTribRegular>";

            string needFather = "14460";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14488" is found at index 24 and passes; so does 14480 itself, at
            // index 0.
            string needLine = "14480;14482;14484;14486;14488";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Example: Next "23000" matches at index 24, the last entry.
            needLine = "14505;14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14505 - gTribCompraGov
    /// </summary>
    class CTe14505Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Parent and predecessor rules as for 14490, extended by one code: 14490 is now an
        /// accepted predecessor.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14505";
            string lineTag = "<gTribCompraGov>";

            string needFather = "14460";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14490" is found at index 30, so this record may directly follow
            // 14490.
            string needLine = "14480;14482;14484;14486;14488;14490";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Example: Next "14510" matches at index 0; Next "14505" is absent, so this record
            // cannot repeat.
            needLine = "14510;14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14510 - gEstornoCred
    /// </summary>
    class CTe14510Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Returns the first failing rule's error, or null. Unlike the records before it, its
        /// expected parent code is 14450.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14510";
            string lineTag = "<gEstornoCred>";

            string needFather = "14450";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // 14478 is not accepted here, so some record of the 14480 group or one after it must
            // come directly before this line.
            string needLine = "14480;14482;14484;14486;14488;14490;14505";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // Only three successors remain, the same set accepted after 14900.
            needLine = "14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 14900 - Grupo de Pagamento do Valor da Prestação de Serviço
    /// </summary>
    class CTe14900Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Expects 11000 as parent, so this record hangs directly under that node rather than
        /// inside the 14460 group.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "14900";
            string lineTag = "<pgto>";

            string needFather = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14900" is the last entry (index 114), so a second payment line
            // right after the first passes.
            string needLine = "14100;14120;14145;14160;14190;14200;14210;14220;14300;14305;14400;14480;14482;14484;14486;14488;14490;14505;14510;14900";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // 14900 appears again in the next-list, so any number of payment lines may run in
            // sequence before 15000 or 23000.
            needLine = "14900;15000;23000";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 15000 - Grupo de Informações do CT-e Normal
    /// </summary>
    class CTe15000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Same three checks, but the message lists differ from the accepted lists. The check uses
        /// needLine, while the error text appends only errLine.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15000";
            string lineTag = "<infCTeNorm>";

            string needFather = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "14478" passes because it is in needLine, yet a failing line's
            // message names only the eight codes of errLine. Codes 14450 through 14478 are
            // accepted here, though 14900 does not accept them.
            string needLine = "14100;14120;14145;14160;14190;14200;14210;14220;14300;14305;14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478;14480;14482;14484;14486;14488;14490;14505;14510;14900";
            string errLine = "14100;14120;14145;14160;14190;14200;14210;14220";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // Example: Next "22000" matches at index 24 and passes. A failure reports only
            // "15100;15900", not the full list.
            needLine = "15100;15200;15300;15900;22000;22050;22100;22200;22300";
            errLine = "15100;15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15100 - Informações da Carga
    /// </summary>
    class CTe15100Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Must sit under 15000, directly follow it and be directly followed by 15110. This makes
        /// 15100 and at least one 15110 a fixed pair at the start of the 15000 block.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15100";
            string lineTag = "<infCarga>";

            string needFather = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // With a single code, IndexOf matches only when Previous equals "15000" or is a piece
            // of it.
            string needLine = "15000";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            needLine = "15110";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 15110 - Quantidade de Carga por UM
    /// </summary>
    class CTe15110Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Nested under 15100. Both of its lists include 15110, so quantity lines may repeat.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15110";
            string lineTag = "<infQ>";

            string needFather = "15100";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: a second consecutive 15110 line has Previous "15110", found at index 6, so
            // it passes. The error text still names only 15100.
            string needLine = "15100;15110";
            string errLine = "15100";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // Example: Next "15200" is found at index 6; a failure reports only 15900, though four
            // codes are accepted.
            needLine = "15110;15200;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15200 - Informações do Documento
    /// </summary>
    class CTe15200Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Only 15110 is accepted as the predecessor, so this record must come right after the
        /// quantity lines and, through them, after 15100.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15200";
            string lineTag = "<infDoc>";

            string needFather = "15000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            string needLine = "15110";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + needLine);

            // The next line must open one of four child groups. Example: Next "15240" is found at
            // index 6 and passes.
            needLine = "15210;15240;15270;15290";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + needLine);

            return null;
        }
    }

    /// <summary>
    /// - 15210 - Informações das NF
    /// </summary>
    class CTe15210Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Nested under 15200. Its predecessor list includes its own code and every code of its
        /// descendant groups, so one block, children included, can be followed by another 15210
        /// block.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15210";
            string lineTag = "<infNF>";

            string needFather = "15200";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15218" is found at index 24, so a new 15210 block may start right
            // after a load-unit seal line.
            string needLine = "15200;15210;15212;15214;15216;15218;15220;15222";
            string errLine = "15200";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // Next "15214" is absent, so the transport-unit seal record cannot come directly after
            // this line.
            needLine = "15210;15212;15220;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15212 - Informações das unidades de transporte
    /// </summary>
    class CTe15212Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Its parent must be 15210. Its predecessor list includes its own code and its children's
        /// codes, so several transport-unit blocks may follow one another inside one 15210.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15212";
            string lineTag = "<infUnidTransp>";

            string needFather = "15210";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15218" is found at index 24 and passes. The error text names only
            // 15210.
            string needLine = "15210;15212;15214;15216;15218";
            string errLine = "15210";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // Example: Next "15300" is found at index 24 and passes; this list is shared by 15214
            // below.
            needLine = "15210;15212;15214;15216;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15214 - Lacres das unidades de transporte
    /// </summary>
    class CTe15214Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// The parent must be 15212, and only 15212 or another 15214 may come right before. This
        /// keeps seal lines in a run directly after their transport unit.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15214";
            string lineTag = "<lacUnidTransp>";

            string needFather = "15212";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15214" is found at index 6, so repeated seal lines pass one after
            // another.
            string needLine = "15212;15214";
            string errLine = "15210";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // The same successors as 15212, so after the last seal another transport unit, load
            // unit or document may begin.
            needLine = "15210;15212;15214;15216;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15216 - Informações das unidades de carga
    /// </summary>
    class CTe15216Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Its parent must be 15212. Both of its lists include its own code and 15218, so several
        /// load units, each followed by its seals, may follow a transport unit.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15216";
            string lineTag = "<infUnidCarga>";

            string needFather = "15212";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15214" is found at index 6, so load units may follow
            // transport-unit seals.
            string needLine = "15212;15214;15216;15218";
            string errLine = "15212";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // 15214 is absent here, so transport-unit seals cannot follow a load unit directly.
            needLine = "15210;15212;15216;15218;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15218 - Lacres das unidades de carga
    /// </summary>
    class CTe15218Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Seals under 15216. Only the load unit or a previous seal of the same kind may precede,
        /// so the seals stay grouped after their unit.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15218";
            string lineTag = "<lacUnidCarga>";

            string needFather = "15216";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15216" is found at index 0 and passes; Previous "15212" is absent
            // and fails.
            string needLine = "15216;15218";
            string errLine = "15216";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // The same successor list as 15216, so a new load unit, transport unit, note or
            // 15300/15900 may follow the seals.
            needLine = "15210;15212;15216;15218;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15220 - Informações das unidades de carga (Containeres/ULD/Outros)
    /// </summary>
    class CTe15220Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Uses the same tag text as 15216 but expects 15210 as its parent. Only the err code tells
        /// the two apart in an error.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15220";
            string lineTag = "<infUnidCarga>";

            string needFather = "15210";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15222" is found at index 12, so a new load unit may follow the
            // previous unit's seals.
            string needLine = "15210;15220;15222";
            string errLine = "15210";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // 15212 is absent, so this branch under 15210 does not switch to transport units on
            // the next line.
            needLine = "15210;15220;15222;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }

    /// <summary>
    /// - 15222 - Lacres das unidades de carga
    /// </summary>
    class CTe15222Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Shares its tag text with 15218, but its parent must be 15220, so the two seal records
        /// belong to different branches.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string err = "15222";
            string lineTag = "<lacUnidCarga>";

            string needFather = "15220";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(needFather))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", String.Format(InterpreterHelper.msgMissingFather, needFather));

            // Example: Previous "15220" is found at index 0, and a repeated seal line ("15222") at
            // index 6.
            string needLine = "15220;15222";
            string errLine = "15220";
            if (needLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLinePrevious + errLine);

            // The same successors as 15220, which lets the seal run close its load unit and hand
            // over to another unit, note or following group.
            needLine = "15210;15220;15222;15300;15900";
            errLine = "15900";
            if (needLine.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, err, lineTag, "", InterpreterHelper.msgFailedLineNext + errLine);

            return null;
        }
    }
}
