/*
 * Checks a 10150 line, which yields <B2BDirectory>. It allows up to ten such lines, accepts them
 * after 10000, a B2B group line or another 10150, and requires the next line, if any, to be a
 * later code. Check returns the first failing TransformError, or null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10150Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
			string nextAvailable;

			nameOfThisLine = "10150";
			xmlElementToBeProduced = "<B2BDirectory>";

			//
			// Only 10
			if (ctx.CountLine(nameOfThisLine) > 10) {
				// The test fails only when CountLine exceeds ten, so a tenth 10150 line is still
				// accepted.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine));
			}

			//
			// Previous must be
			previousAcceptable = "10000;10100;10101;10110;10150";
            // 10150 in the previous list lets these lines repeat back to back. The error names
            // only 10000.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + "10000");
			}

			//
			// Next must be
			nextAvailable = "2000;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
			// Earlier group codes such as 10100, 10101 and 10110 are not in the next list, so a
			// 10150 cannot be followed by them.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			//
			// Return ok
			return null;
		}

	}

}
