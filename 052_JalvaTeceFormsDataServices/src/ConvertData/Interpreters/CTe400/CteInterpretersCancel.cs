/*
 * Validates the line order of a <cancCTe> document, one interpreter class per line code. Their
 * lists allow 00000 and then 00010. After 00010 comes the end, 110000, or a 50000 block of
 * repeatable 50100 lines and up to ten 50150 lines. An optional 110000 may close the block, and
 * nothing may follow it. Expected codes carry a C suffix in the lists, which Replace removes where
 * they appear in messages. Each Check returns the first failing test's TransformError, or null
 * when the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe00000CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string nextCheck = "00010C";
		
			string linesActual = "00000";
			string tagActual = "<cancCTe>";
			
			// CountLine receives "0000", the code without its first character. A count above 1 is
			// reported as a repeated line.
			if (ctx.CountLine(linesActual.Substring(1)) > 1)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "",string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}
			
			// IndexOf("") is 0, so the IsNullOrEmpty test is what rejects an empty Next. A Next of
			// 00010 is found inside "00010C".
			if (nextCheck.IndexOf(ctx.Next) < 0||string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLineNext + nextCheck.Replace("C", ""));
			}
			return null;
		}
    }
    
    /// <summary>
    /// Checks the 00010 line (&lt;infCanc&gt;): its parent must be 00000, it must not repeat, it
    /// must follow 00000, and it must be followed by 50000, 110000 or nothing.
    /// </summary>
    internal class CTe00010CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string linesActual = "00010";
			string tagActual = "<infCanc>";
			
			string LinePaterCorrect="00000";
			// A missing parent and a parent other than 00000 both produce the missing-father
			// error.
			if (ctx.NodeCheck.Parent==null || ctx.NodeCheck.Parent.LineNumber!=System.Convert.ToInt32(LinePaterCorrect))
            {
                return new TransformError(ctx.ActualLine + 1, linesActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
            }
			
			
			// CountLine gets "0010", the code minus its first character.
			if (ctx.CountLine(linesActual.Substring(1)) > 1)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}
			
			string linesInterations = "00000C";
			if (linesInterations.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLinePrevious + linesInterations.Replace("C", ""));
			}
			
			// There is no empty test here. IndexOf("") returns 0, so 00010 may also be the last
			// line.
			linesInterations = "50000C;110000C";
			if (linesInterations.IndexOf(ctx.Next) < 0 )
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
    }
    
    /// <summary>
    /// Checks the 50000 line (&lt;dadosAdic&gt;), which sits under 00000 and opens the block of
    /// 50100 and 50150 lines.
    /// </summary>
    internal class CTe50000CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string linesActual = "50000";
			string tagActual = "<dadosAdic>";
			
			string LinePaterCorrect="00000";
			if (ctx.NodeCheck.Parent==null || ctx.NodeCheck.Parent.LineNumber!=System.Convert.ToInt32(LinePaterCorrect))
            {
                return new TransformError(ctx.ActualLine + 1, linesActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
            }
			
			// This counts the 50000 lines and rejects a count above one.
			if (ctx.CountLine(linesActual) > 1)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}
			
			// 50000 may come only after 00010.
			string linesInterations = "00010C";
			if (linesInterations.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLinePrevious + linesInterations.Replace("C", ""));
			}
			
			// Unlike 00010, an empty Next fails here, so a 50000 line must be followed by at least
			// one 50100 or 50150.
			linesInterations = "50100C;50150C";
			if (linesInterations.IndexOf(ctx.Next) < 0||string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLineNext + linesInterations.Replace("C", ""));
			}
			return null;
		}
    }
    
    /// <summary>
    /// Checks a 50100 line (&lt;B2B&gt;) under 50000. It has no count test, so it may repeat as
    /// long as each one follows 50000 or another 50100.
    /// </summary>
    internal class CTe50100CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string linesActual = "50100";
			string tagActual = "<B2B>";
			
			string LinePaterCorrect="50000";
			if (ctx.NodeCheck.Parent==null || ctx.NodeCheck.Parent.LineNumber!=System.Convert.ToInt32(LinePaterCorrect))
            {
                return new TransformError(ctx.ActualLine + 1, linesActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
            }
			
			
			string linesInterations = "50000C;50100C";
			if (linesInterations.IndexOf(ctx.Previous) < 0)
			{
				// The message names the parent code 50000 rather than the whole list.
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLinePrevious + LinePaterCorrect);
			}
			
			// An empty Next passes because IndexOf("") is 0, so 50100 may end the document. Once a
			// 50150 appears, 50100 cannot return, because 50150 allows only 50150 or 110000 after
			// it.
			linesInterations = "50100C;50150C;110000C";
			if (linesInterations.IndexOf(ctx.Next) < 0 )
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
    }
    
    /// <summary>
    /// Checks a 50150 line (&lt;B2BDirectory&gt;) under 50000. It is the only code in this
    /// document's cancellation checks allowed more than once by count.
    /// </summary>
    internal class CTe50150CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string linesActual = "50150";
			string tagActual = "<B2BDirectory>";
			
			string LinePaterCorrect="50000";
			if (ctx.NodeCheck.Parent==null || ctx.NodeCheck.Parent.LineNumber!=System.Convert.ToInt32(LinePaterCorrect))
            {
                return new TransformError(ctx.ActualLine + 1, linesActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
            }
			
			// Counts up to 10 pass; the eleventh 50150 is reported as repeated.
			if (ctx.CountLine(linesActual) > 10)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}
			
			// 50150 may start right after 50000, follow the 50100 lines, or repeat. The message
			// names only 50000.
			string linesInterations = "50000C;50100C;50150C";
			string LinePirDescription="50000";
			if (linesInterations.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
			}
			
			linesInterations = "50150C;110000C";
			// The empty test comes first and short-circuits, so an empty Next ends the document
			// without error and IndexOf only sees a non-empty value.
			if (!string.IsNullOrEmpty(ctx.Next)&&linesInterations.IndexOf(ctx.Next)<0)
            {
                return new TransformError(ctx.ActualLine + 1, linesActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
			return null;
		}
    }
    
    /// <summary>
    /// Checks the 110000 line (&lt;tempoLimite&gt;), which may appear once and must be the final
    /// line. It has no parent test.
    /// </summary>
    internal class CTe110000CancInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string linesActual = "110000";
			string tagActual = "<tempoLimite>";
			if (ctx.CountLine(linesActual) > 1)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}
			
			// 110000 may follow 00010 directly or close a 50000 block after a 50100 or 50150. The
			// message names only 00010.
			string linesInterations = "00010C;50100C;50150C";
			string LinePirDescription="00010";
			if (linesInterations.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
			}
			
			// Any non-empty Next is an error, so nothing may follow a 110000 line.
			if (!string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual,"", InterpreterHelper.msgFailedAfterLastLine);
			}
			return null;
		}
    }
}
