/*
 * Validates where a 10000 line, which yields <dadosAdic>, sits in the text input. It may occur
 * once, must follow one of the listed codes, and must be followed by a code from the next list.
 * Check runs these tests in that order and returns the first TransformError it builds, or null
 * when every test passes.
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
	// Fulfilled <dadosAdic> Only One
	//
	internal class NFe10000Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
			string previousAcceptablePart = string.Empty;
			string nextAvailable;

			nameOfThisLine = "10000";
			xmlElementToBeProduced = "<dadosAdic>";

			//
			// Only One
			if (ctx.CountLine(nameOfThisLine) > 1) {
				// CountLine above one means a second 10000 line exists. The line code is formatted
				// into msgRepetLineNfe.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "5000;5100;5200;5300;5400;5500;5600;5700;5710;6000;6100;6500;6510,6550;6600;6700;7000;7100;7200;7300;8000;9000;9510;9520;9800";
			// Membership is a substring search in the semicolon list; for example, a previous code
			// of 5300 is found at index 15. The error text names only 5000, not the whole list.
			previousAcceptablePart = "5000";
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + previousAcceptablePart);
			}

			//
			// Mandatory
            nextAvailable = "10100;10101;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300";
            // IndexOf returns 0 for an empty string, so without the IsNullOrEmpty test a missing
            // next line would pass this mandatory check. The error lists every allowed code.
            if (nextAvailable.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineNext + nextAvailable);
			}

			//
			// Return ok
			return null;
		}

	}

}
