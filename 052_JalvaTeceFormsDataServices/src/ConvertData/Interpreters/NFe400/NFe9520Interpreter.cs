/*
 * Checks that a 9520 line, producing <deduc>, follows 9510 or another 9520, and is followed by an
 * allowed code. Check returns the first TransformError, with GetFirstFourFields of the failing
 * list appended to the message, or null.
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
	// Fulfilled <deduc> Optional
	//
	internal class NFe9520Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "9520";
			xmlElementToBeProduced = "<deduc>";
			//
			// Previous must be
			previousAcceptable = "9510;9520";
			// 9500 is not accepted before this line, so at least one 9510 must come between 9500
			// and a 9520.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next could be another repetition
			nextAvailable = "2000;9520;9800;9910;9920;10000;10300;20000;21000;30000";
			// 9510 is not in the next list, so once a 9520 appears, no 9510 may follow it
			// directly. An empty next value passes.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
