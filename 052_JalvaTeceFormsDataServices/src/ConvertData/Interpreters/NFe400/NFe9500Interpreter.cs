/*
 * Validates a 9500 line, producing <cana>. The line may appear once, must follow 9000, 8000 or a
 * 6500 to 7300 code, and must be directly followed by a 9510 line. Check returns the first
 * TransformError, whose message appends GetFirstFourFields of the list, or null.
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
	// Fulfilled <cana> Only One
	//
	internal class NFe9500Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            //
            // Only one
            nameOfThisLine = "9500";
			xmlElementToBeProduced = "<cana>";
			// CountLine above one rejects a second 9500 line.
			if (ctx.CountLine(nameOfThisLine) > 1) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "9000;8000;7300;7200;7100;7000;6700;6600;6550;6510;6500";
			// The previous list extends the one used for 9000 by adding 9000 itself.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next is mandatory
			// Group 'forDia' 
			nextAvailable = "9510";
			// The next list holds only 9510. IndexOf returns 0 for an empty string, so the
			// IsNullOrEmpty test is what makes a missing next line fail this mandatory rule.
			if (nextAvailable.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next)) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
