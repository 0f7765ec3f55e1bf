/*
 * Checks that a 7300 line, producing <procRef>, follows 7000, 7100, 7200 or another 7300, and is
 * followed by an allowed code. Check returns the first TransformError, whose message appends
 * GetFirstFourFields of the list, or null.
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
	// Fulfilled <procRef>
	internal class NFe7300Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string previousAcceptable;
			string nextAvailable;
		

            //
            // Previous must be
            previousAcceptable = "7000;7100;7200;7300";
            // 7300 may follow any line of the 7000 group or repeat itself.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, "7300", "<procRef>", "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next could be another repetition
			nextAvailable = "2000;7300;8000;9000;9500;9800;9910;9920;10000;10300;20000;21000;30000";
			// 7100 and 7200 are not accepted next, so a 7300 line can only be followed by another
			// 7300, a later group, or nothing.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, "7300", "<procRef>", "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
