/*
 * Shared constants and static helpers for the line interpreters: the list of accepted line ids,
 * message templates, and routines that add TransformErrors to the context. The Verify methods read
 * the node tree held in ctx.NodeCheck or a given parent and work out which input line a child node
 * corresponds to by counting nodes in tree order. VerifyPreviousForValidRepetition checks the
 * token before the cursor against allowed predecessors. These helpers add errors to ctx.Errors,
 * which the node line drains after its interpreter runs.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    public class InterpreterHelper
    {
        /// <summary>
        /// Accepted line ids, separated by ';' and built by string concatenation.
        /// </summary>
        public static readonly String linesValid = "00001;10000;11000;11100;11110;11120;11121;11300;11310;11311;11320;11321;11322;11323;11327;11328;11329;11340;11350;12000;12010;12100;12110;12120;12121;12130;12131;12140;12150;12200;12210;12300;12310;12400;12410;12420;12421;12422;13000;13110;14000;14100;14120;14145;"
        + "14180;14181;14190;14300;15000;15100;15110;15111;15112;15200;15210;15220;15221;15222;15300;16000;16100;16200;16210;16300;16310;16400;16410;16420;16500;17000;17100;18000;"
        + "19000;19100;19110;1920019210;19211;19212;19300;19310;19320;20000;21000;22000;23000;23100;23110;24000;24100;24120;24145;24180;24181;24190;24300;50000;50100;50200";

        /// <summary>
        /// Message texts; those with {0} take a line id and those with {1} take a list of ids,
        /// filled in with String.Format.
        /// </summary>
        public static readonly String msgFailedLinePrevious = "Anterior a esta, faltou uma da(s) seguinte(s) linha(s): ";
        public static readonly String msgFailedLineAbove = "Acima a esta, faltou uma da(s) seguinte(s) linha(s): ";
        public static readonly String msgFailedLineNext = "Depois desta, faltou uma da(s) seguinte(s) linha(s): ";
        public static readonly String msgFailedLineOptionalNext = "Próxima linha incorreta.";
        public static readonly String msgWrongLineNext = "Próxima linha incorreta, pois é um grupo de escolha. A linha  {0} já existe, portanto a(s) seguinte(s) não deve(m) existir: \"{1}\"";
        public static readonly String msgWrongLinePrevious = "Linha anterior incorreta, pois é um grupo de escolha. A linha {0} já existe, portanto a(s) seguinte(s) não deve(m) existir: \"{1}\"";
        public static readonly String msgRepetLinePrevious = "Linha anterior inválida, pois o ID está repetido, deveria ser a(s) linha(s): ";
        public static readonly String msgRepetLineNext = "Próxima linha inválida, pois o ID está repetido, deveria ser uma da(s) linha(s): ";
        public static readonly String msgRepetLineNfe = "A linha ID {0} está repetida na nota.";
        public static readonly String msgRepetLineCte = "A linha ID {0} está repetida no conhecimento.";
        public static readonly String msgRepetLineMDFe = "A linha ID {0} está repetida no manifesto.";
        public static readonly String msgRepetChildren = "A linha ID {0} está repetida no documento.";
        public static readonly String msgFailedChildren = "A linha ID {0} está incorreta deveria conter a(s) seguinte(s) linha(s): {1}.";
        public static readonly String msgInvalidGroupChildren = "A linha {0} já existe, portanto a(s) seguinte(s) não deve(m) existir: \"{1}\"";
        public static readonly String msgInvalidGroupChildrenAnother = "A linha {0} esta no lugar indevido ou é inexistente.";
        public static readonly String msgMissingFather = "Esta linha está sem a linha pai. Deveria haver a linha: \"{0}\" anteriormente.";
        public static readonly String msgFailedLineDeniedNext = "Próxima linha inválida, pois não faz parte do grupo {0} que está sendo utilizado, portanto não deve conter o(s) seguinte(s) grupo(s): {1}";
        public static readonly String msgFailedLineDeniedPrevious = "Linha anterior inválida, pois não faz parte do grupo {0} que está sendo utilizado, portanto não deve conter o(s) seguinte(s) grupo(s): {1}";
        public static readonly String msgInvalidLine = "Linha com id inválido.";
        public static readonly String msgFailedAfterLastLine = "Depois desta não pode haver mais nehuma linha";
        public static readonly String groupComb = "<comb>";

        /// <summary>
        /// Keeps at most the first four ';' fields: "a;b;c;d;e" becomes "a;b;c;d", shorter input is
        /// returned whole, and null or blank input gives an empty string.
        /// </summary>
        public static String GetFirstFourFields(String input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }
            return String.Join(";", input.Split(';').Take(4));
        }

        /// <summary>
        /// Casts NodeCheck to a parent node, so it must be called while a parent line is being
        /// checked.
        /// </summary>
        public static void VerifyNodeLine(InterpreterContext ctx, List<InterpreterNodeLine> nodeChildren, String groupChildren)
        {
            var parent = (InterpreterParentNodeLine)ctx.NodeCheck;
            var count = nodeChildren.Count;
            // Walks the list from last to first, so errors are queued in reverse order. The line
            // offset is the child's position among the parent's direct children plus one, without
            // counting nested descendants.
            for (int i = count; i > 0; i--)
            {
                String lineFalied = nodeChildren[(i - 1)].LineNumber.ToString();
                ctx.Errors.Add(new TransformError(ctx.ActualLine + 1 + (parent.Children.IndexOf(nodeChildren[(i - 1)]) + 1), lineFalied, groupChildren, "", String.Format(msgRepetChildren, lineFalied)));
            }
        }


        public static void VerifyInvalidRepetition(InterpreterContext ctx, List<InterpreterNodeLine> nodeChildren, String groupChildren)
        {
            // A single matching child is a legal occurrence; only two or more are reported, each
            // as a repetition.
            if (nodeChildren.Count > 1)
            {
                var parent = (InterpreterParentNodeLine)ctx.NodeCheck;
                int count = nodeChildren.Count;
                for (int i = count; i > 0; i--)
                {
                    String lineFalied = nodeChildren[(i - 1)].LineNumber.ToString();
                    // ActualLine + 1 is the parent's one-based line and one more reaches its first
                    // child; GetErrorLine adds the number of lines that come before this child.
                    int errorLine = ctx.ActualLine + 2 + GetErrorLine(parent.Children, nodeChildren[(i - 1)]);
                    ctx.Errors.Add(new TransformError(errorLine, lineFalied, groupChildren, "", String.Format(msgRepetChildren, lineFalied)));
                }
            }
        }

        /// <summary>
        /// Each list holds the children found for one alternative of a choice group, named by the
        /// same index in childrenGroupNames.
        /// </summary>
        public static void VerifyIvalidChoice(InterpreterContext ctx, InterpreterParentNodeLine parent, List<List<InterpreterNodeLine>> childrenLists, List<String> childrenGroupNames, String idsChildrenDenied)
        {

            int othersListsCount = 0;
            foreach (var list in childrenLists)
            {
                if (list.Count > 0)
                {
                    othersListsCount++;
                }
            }
            // Errors are raised only when more than one alternative is in use; then every child of
            // every non-empty alternative is reported.
            if (othersListsCount > 1)
            {
                foreach (var childrenList in childrenLists)
                {
                    foreach (var child in childrenList)
                    {
                        String lineFalied = child.LineNumber.ToString();
                        String groupName = childrenGroupNames[childrenLists.IndexOf(childrenList)];
                        // Builds the list of other denied ids for the message by blanking this
                        // child's id and dropping the blank together with its following separator.
                        string accumulated = idsChildrenDenied.Replace(lineFalied, " ").Replace(" " + AbstractTransformToXml.Separator, "");
                        int errorLine = ctx.ActualLine + 2 + GetErrorLine(parent.Children, child);
                        ctx.Errors.Add(new TransformError(errorLine, lineFalied, groupName, "", String.Format(msgInvalidGroupChildren, lineFalied, accumulated)));
                    }
                }
            }
        }

        public static void VerifyIvalidChoiceAnother(InterpreterContext ctx, InterpreterParentNodeLine parent, List<List<InterpreterNodeLine>> childrenLists, List<String> childrenGroupNames, String idsChildrenDenied)
        {

            int othersListsCount = 0;
            foreach (var list in childrenLists)
            {
                if (list.Count > 0)
                {
                    othersListsCount++;
                }
            }
            // Unlike VerifyIvalidChoice, a single non-empty alternative is enough to report all of
            // its children as misplaced.
            if (othersListsCount > 0)
            {
                foreach (var childrenList in childrenLists)
                {
                    foreach (var child in childrenList)
                    {
                        String lineFalied = child.LineNumber.ToString();
                        String groupName = childrenGroupNames[childrenLists.IndexOf(childrenList)];
                        string accumulated = idsChildrenDenied.Replace(lineFalied, " ").Replace(" " + AbstractTransformToXml.Separator, "");
                        // The offset here is added to ActualLine directly, without the + 2 used by
                        // the other verifiers.
                        int errorLine = ctx.ActualLine + GetErrorLine(parent.Children, child);
                        ctx.Errors.Add(new TransformError(errorLine, lineFalied, groupName, "", String.Format(msgInvalidGroupChildrenAnother, lineFalied)));
                    }
                }
            }
        }

        /// <summary>
        /// Counts the lines before errorNode under the same parent: one per earlier sibling plus
        /// all of that sibling's descendants. Example: siblings [A with 2 children, B, C] give 3
        /// for A and 4 for C.
        /// </summary>
        private static int GetErrorLine(List<InterpreterNodeLine> list, InterpreterNodeLine errorNode)
        {
            int errorLine = 0;
            int index = list.IndexOf(errorNode);
            for (int i = 0; i < index; i++)
            {
                errorLine++;
                if (list[i].IsParent)
                {
                    SumChildrenLine(((InterpreterParentNodeLine)list[i]).Children, ref errorLine);
                }
            }
            return errorLine;
        }

        /// <summary>
        /// Adds one per node and recurses into nested parents, a depth-first count that matches the
        /// order Check walks the tree.
        /// </summary>
        private static void SumChildrenLine(List<InterpreterNodeLine> list, ref int errorLine)
        {
            for (int i = 0; i < list.Count; i++)
            {
                errorLine++;
                if (list[i].IsParent)
                {
                    SumChildrenLine(((InterpreterParentNodeLine)list[i]).Children, ref errorLine);
                }
            }
        }

        /// <summary>
        /// A previous id smaller than the current one marks the first line of a run, so it must
        /// appear in firstValue; otherwise the line is a repeat and the previous id is checked
        /// against othersValue. Example: previous "11000" and current "11100" select firstValue. At
        /// index zero Previous is "999999", so the othersValue branch runs. int.Parse throws a
        /// FormatException on a non-numeric token.
        /// </summary>
        public static TransformError VerifyPreviousForValidRepetition(InterpreterContext ctx, String id, String group, String firstValue, String firstMsg, String othersValue, String othersMsg)
        {
            if (int.Parse(ctx.Previous) < int.Parse(ctx.Actual))
            {
                // IndexOf does a substring search, so the previous id only needs to occur
                // somewhere in firstValue.
                if (firstValue.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, id, group, "", msgFailedLinePrevious + GetFirstFourFields(firstMsg));
                }
            }
            else 
            {
                if (othersValue.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, id, group, "", msgFailedLinePrevious + GetFirstFourFields(othersMsg));
                }
            }
            return null;
        }

        /// <summary>
        /// Null or empty gives 0; any other value goes through Convert.ToInt32, which throws on
        /// non-numeric text.
        /// </summary>
        public static int ToInt(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return 0;
            }
            return Convert.ToInt32(value);
        }
    }
}
