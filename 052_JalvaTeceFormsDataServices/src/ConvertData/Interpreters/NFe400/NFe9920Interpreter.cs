/*
 * Validates a 9920 line, producing <guiaTransito>. The line may appear once, must follow a listed
 * code from 9800 down to 5000, and must be followed by 2000 or a code from 10000 up. Check returns
 * the first TransformError, whose message appends GetFirstFourFields of the failing list, or null.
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
	// Fulfilled <guiaTransito> Only One
	//
	internal class NFe9920Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "9920";
			xmlElementToBeProduced = "<guiaTransito>";

			//
			// Only one
			if (ctx.CountLine(nameOfThisLine) > 1) {
				// CountLine above one rejects a second 9920 line.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "9800;9520;9510;9500;9000;8000;7300;7200;7100;7000;6700;6600;6550;6510;6500;6100;6000;5710;5700;5600;5500;5400;5300;5200;5100;5000";
			// 9910 is not in this list, so a 9920 cannot come directly after a 9910. This matches
			// the 9910 next list, which also excludes 9920.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next must be
			nextAvailable = "2000;10000;10300;20000;21000;30000";
			// The next list is the shortest among these lines. An empty next value passes because
			// IndexOf returns 0 for it, despite the mandatory-next message text.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
