/*
 * Validates a 9800 line, producing <infRespTec>. The line may appear once, must follow a code from
 * the 6500 to 9520 range in the list, and must be followed by an allowed code. Check returns the
 * first TransformError, whose message appends GetFirstFourFields of the failing list, or null when
 * all tests pass.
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
	// Fulfilled <infRespTec> Optional
	//
	internal class NFe9800Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            //
            // Only one
            nameOfThisLine = "9800";
			xmlElementToBeProduced = "<infRespTec>";
			// CountLine above one rejects any second 9800 line.
			if (ctx.CountLine(nameOfThisLine) > 1) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "9520;9510;9500;9000;8000;7300;7200;7100;7000;6700;6600;6550;6510;6500";
			// The accepted previous codes run from 9520 down to 6500. Codes below 6500, such as
			// 5000 or 6100, are not accepted directly before 9800.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next must be
			nextAvailable = "2000;9910;9920;10000;10300;20000;21000;30000";
			// Although the message uses the mandatory-next text, an empty next value still passes,
			// because IndexOf returns 0 for an empty string.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
