/*
 * Checks that a 9510 line, producing <forDia>, follows 9500 or another 9510, and is followed by an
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
	// Fulfilled <forDia> Optional
	//
	internal class NFe9510Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "9510";
			xmlElementToBeProduced = "<forDia>";
			//
			// Previous must be
			previousAcceptable = "9500;9510";
			// Only 9500 or a preceding 9510 is accepted, so a run of 9510 lines must start right
			// after 9500.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next could be another repetition
			nextAvailable = "2000;9510;9520;9800;9910;9920;10000;10300;20000;21000;30000";
			// 9510 and 9520 are both accepted next, so the lines may repeat and then move on to
			// 9520. An empty next value passes because IndexOf returns 0 for it.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
