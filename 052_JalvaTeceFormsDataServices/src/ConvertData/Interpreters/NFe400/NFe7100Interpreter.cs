/*
 * Checks that a 7100 line, which yields <obsCont>, follows 7000 or another 7100, and that the next
 * line is one of the allowed codes. Check returns a TransformError whose message appends
 * GetFirstFourFields of the list that failed, or null when both tests pass.
 */
using System;
using System.Xml.Xsl;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	//
	// Fulfilled <obsCont>
	internal class NFe7100Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

            string previousAcceptable;
			//
			// Previous must be
			previousAcceptable = "7000;7100";
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				// 7100 in the previous list allows repeated 7100 lines. The message adds
				// GetFirstFourFields of the accepted list.
				return new TransformError(ctx.ActualLine + 1, "7100", "<obsCont>", "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next could be another repetition
			string nextAvailable = "2000;7100;7200;7300;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";
			// An empty next value passes because IndexOf returns 0 for it, so the group may end
			// the input.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, "7100", "<obsCont>", "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
