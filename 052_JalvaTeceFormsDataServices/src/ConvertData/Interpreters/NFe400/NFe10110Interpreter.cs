/*
 * Checks that a 10110 line, which yields <B2BFileType>, follows 10100 or 10101 and has a 10100
 * somewhere above it. It also checks that the next line is an allowed code. The three tests run in
 * order, and the first failure is returned as a TransformError; null means the line is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10110Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
			string nextAvailable;

			nameOfThisLine = "10110";
			xmlElementToBeProduced = "<B2BFileType>";


			//
			// Previous must be
			previousAcceptable = "10100;10101";
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + previousAcceptable);
			}

			//
			// Need to be above <b2b>
			if (!ctx.HasAbove("10100")) {
				// This adds to the previous-line test. A 10110 directly after 10101 passes the
				// test above, but still fails here unless a 10100 line appears earlier.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineAbove + "10100");
			}

			//
			// Next must be
			nextAvailable = "2000;10100;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
			// 10110 is absent from the next list, so it cannot repeat back to back. 10100 is
			// present, so a new B2B block may start right after.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			//
			// Return ok
			return null;
		}

	}

}
