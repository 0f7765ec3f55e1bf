/*
 * Checks that a 10101 line, which yields <B2BFileName>, comes directly after 10000 or 10100 and is
 * followed by an allowed code. Check returns a TransformError for the first rule broken, or null
 * when both rules hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10101Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
			string nextAvailable;

			nameOfThisLine = "10101";
			xmlElementToBeProduced = "<B2BFileName>";

			//
			// Previous must be
			previousAcceptable = "10000;10100";
			// Only 10000 or 10100 may precede this line. The error appends the full accepted list.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + previousAcceptable);
			}

			//
			// Next must be
			nextAvailable = "2000;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;30000";
			// 10101 is not in the next list, so two 10101 lines in a row fail here. An empty next
			// value still passes because IndexOf returns 0 for it.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			//
			// Return ok
			return null;
		}

	}

}
