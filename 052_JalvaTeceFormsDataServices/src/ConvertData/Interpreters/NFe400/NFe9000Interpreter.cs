/*
 * Validates a 9000 line, producing <compra>. The line may appear once, must follow 8000 or one of
 * the 6500 to 7300 codes, and must be followed by an allowed later code or nothing. Check returns
 * the first TransformError, with GetFirstFourFields of the failing list appended to the message,
 * or null.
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
	// Fulfilled <compra> Only One
	//
	internal class NFe9000Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "9000";
			xmlElementToBeProduced = "<compra>";

			//
			// Only one
			if (ctx.CountLine(nameOfThisLine) > 1) {
				// Rejects the line when CountLine finds more than one 9000 line.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "8000;7300;7200;7100;7000;6700;6600;6550;6510;6500";
			// Compared with 8000, this list adds 8000 itself, so 9000 may follow an export line or
			// directly follow the 6500 to 7300 group.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next is optional
			nextAvailable = "2000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";
			// Neither 9000 nor 8000 may follow, so a 9000 cannot repeat or be followed by an
			// export line. An empty next value passes.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
