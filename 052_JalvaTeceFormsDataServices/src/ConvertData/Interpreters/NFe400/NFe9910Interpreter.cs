/*
 * Checks that a 9910 line, producing <defensivo>, follows another 9910 or one of the listed codes
 * from 9800 down to 5000. It also checks that the next line is an allowed code. Check returns the
 * first TransformError, whose message appends GetFirstFourFields of the list, or null.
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
	// Fulfilled <defensivo>
	//
	internal class NFe9910Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

			nameOfThisLine = "9910";
			xmlElementToBeProduced = "<defensivo>";

			//
			// Previous must be
			//
			previousAcceptable = "9910;9800;9520;9510;9500;9000;8000;7300;7200;7100;7000;6700;6600;6550;6510;6500;6100;6000;5710;5700;5600;5500;5400;5300;5200;5100;5000";
			// The previous list starts with 9910, which permits consecutive lines. It reaches down
			// to 5000, so 9910 may follow the item groups directly.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next must be
			nextAvailable = "2000;9910;10000;10300;20000;21000;30000";
			// Only 9910 and the codes from 10000 upward are accepted next, so 9920 cannot follow a
			// 9910 directly. An empty next value passes.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
