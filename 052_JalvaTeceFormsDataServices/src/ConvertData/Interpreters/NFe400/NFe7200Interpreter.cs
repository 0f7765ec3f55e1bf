/*
 * Checks that a 7200 line, producing <ObsFisco>, comes after 7000, 7100 or another 7200, and is
 * followed by an allowed code. Check returns the first TransformError, with GetFirstFourFields of
 * the failing list appended to the message, or null.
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
	// Fulfilled <obsFisco>
	internal class NFe7200Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string previousAcceptable;
            string nextAvailable;
			
			//
			// Previous must be
			previousAcceptable = "7000;7100;7200";
			// Accepting 7200 before itself allows repeated lines. 7300 is not accepted, so a 7200
			// cannot come after a 7300.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, "7200", "<ObsFisco>", "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next could be another repetition
			nextAvailable = "2000;7200;7300;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";

            // 7100 is absent from the next list, so once a 7200 appears, no 7100 may follow it
            // directly.
            if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, "7200", "<obsCont>", "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
