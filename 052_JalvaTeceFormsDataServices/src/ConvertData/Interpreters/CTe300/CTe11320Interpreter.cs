/*
 * Validates a layout 11320 line (node <entrega>) together with its children in the CTe input. It
 * first splits the node's children into a date group (11321, 11322, 11323) and a time group
 * (11327, 11328, 11329) and passes each group to InterpreterHelper for repetition and choice
 * checks. It then applies the placement rules: parent 11300, no repetition, a predecessor of
 * 11300, 11310 or 11311, and a successor from the six child codes. The first failed placement rule
 * returns its TransformError; otherwise the result is null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe11320Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineLayout = "11320";
            string node = "<entrega>";
            // The cast requires NodeCheck to be an InterpreterParentNodeLine because its Children
            // are read below; any other runtime type makes the cast throw InvalidCastException.
            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;
            //VerInconsistencia do primeiro grupo de escolha
            List<InterpreterNodeLine> semData = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> comData = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> noPeriodo = new List<InterpreterNodeLine>();
            // Sorts the children by LineNumber into the three date lists; for example, a child
            // with LineNumber 11322 goes into comData, while a child with any code outside 11321
            // to 11323 is skipped by this loop.
            foreach (var linha in parent.Children)
            {
                switch (linha.LineNumber)
                {
                    case 11321: semData.Add(linha); break;
                    case 11322: comData.Add(linha); break;
                    case 11323: noPeriodo.Add(linha); break;

                }
            }
            List<string> listChoiceExpect = new List<string>();
            List<List<InterpreterNodeLine>> listChoiceFind = new List<List<InterpreterNodeLine>>();
            // Each list is checked for repetition under its own node name before the group is
            // checked as a choice.
            InterpreterHelper.VerifyInvalidRepetition(ctx, semData, "<semData>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, comData, "<comData>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, noPeriodo, "<noPeriodo>");
            listChoiceFind.Add(semData);
            listChoiceFind.Add(comData);
            listChoiceFind.Add(noPeriodo);
            listChoiceExpect.Add("<semData>");
            listChoiceExpect.Add("<comData>");
            listChoiceExpect.Add("<onPeriodo>");
            // listChoiceFind, listChoiceExpect and idsChoice are built in the same order, so
            // position 0 pairs semData with 11321, position 1 comData with 11322, and position 2
            // the third list with 11323.
            string idsChoice = "11321;11322;11323";
            InterpreterHelper.VerifyIvalidChoice(ctx, parent, listChoiceFind, listChoiceExpect, idsChoice);
            //Verificar inconsistencias do segundo grupo de escolha
            List<InterpreterNodeLine> semHora = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> comHora = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> noInter = new List<InterpreterNodeLine>();
            // The same children are scanned again, this time only for the three time codes.
            foreach (var linha in parent.Children)
            {
                switch (linha.LineNumber)
                {
                    case 11327: semHora.Add(linha); break;
                    case 11328: comHora.Add(linha); break;
                    case 11329: noInter.Add(linha); break;

                }
            }
            // No value from these helper calls is read here; the return value of Check covers only
            // the placement rules further down.
            InterpreterHelper.VerifyInvalidRepetition(ctx, semHora, "<semHora>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, comHora, "<comHora>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, noInter, "<noInter>");
            // Both lists are emptied and refilled so the second choice check sees only the time
            // group; clearing listChoiceFind drops its references but leaves semData, comData and
            // noPeriodo as they were.
            listChoiceExpect.Clear();
            listChoiceFind.Clear();
            listChoiceFind.Add(semHora);
            listChoiceFind.Add(comHora);
            listChoiceFind.Add(noInter);
            listChoiceExpect.Add("<semHora>");
            listChoiceExpect.Add("<comHora>");
            listChoiceExpect.Add("<noInter>");
            idsChoice = "11327;11328;11329";
            InterpreterHelper.VerifyIvalidChoice(ctx, parent, listChoiceFind, listChoiceExpect, idsChoice);


            // The group checks above run before these placement checks, so they run even when the
            // line turns out to be misplaced.
            string parentExpected = "11300";
            // Convert.ToInt32 turns "11300" into 11300 for comparison with Parent.LineNumber; a
            // missing parent fails in the same way as a parent with another code.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parentExpected))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgMissingFather, parentExpected));
            }

            if (ctx.CountLine(lineLayout) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", string.Format(InterpreterHelper.msgRepetLineCte, lineLayout));
            }

            // The predecessor may be 11300, 11310 or 11311, but the message built from text cites
            // only 11300.
            string previousLine = "11300;11310;11311";
            string text = "11300";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLinePrevious + text);
            }

            // The next line must start one of the choice groups, so 11320 cannot be the last line
            // or be followed directly by a later section.
            text = "11321;11322;11323;11327;11328;11329";

            if (text.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineLayout, node, "", InterpreterHelper.msgFailedLineNext + text);
            }

            return null;
        }
    }
}
