/*
 * Validates an 8000 line, producing <exporta>. It checks that the line appears once, follows one
 * of the listed 6500 to 7300 codes, and is followed by an allowed code or nothing. Check returns
 * the first TransformError, whose message appends GetFirstFourFields of the list that failed, or
 * null on success.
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
	// Fulfilled <exporta> Only One
	//
	internal class NFe8000Interpreter : AbstractInterpreter {

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx) {

			string nameOfThisLine;
			string xmlElementToBeProduced;
			string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "8000";
			xmlElementToBeProduced = "<exporta>";

			//
			// Only one
			if (ctx.CountLine(nameOfThisLine) > 1) {
				// CountLine above one rejects any second 8000 line.
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine) );
			}

			//
			// Previous must be
			previousAcceptable = "7300;7200;7100;7000;6600;6700;6550;6510;6500";
			// The accepted list runs in descending order from 7300 down to 6500. The search does
			// not depend on order, since IndexOf finds a code anywhere in the string.
			if (previousAcceptable.IndexOf(ctx.Previous) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousAcceptable));
			}

			//
			// Next is optional
			nextAvailable = "2000;9000;9500;9800;9910;9920;10000;10300;20000;21000;27000;30000";
			// 8000 is not in the next list, matching the once-only rule. An empty next value
			// passes because IndexOf returns 0 for an empty string.
			if (nextAvailable.IndexOf(ctx.Next) < 0) {
				return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext + InterpreterHelper.GetFirstFourFields(nextAvailable));
			}

			//
			// Return ok
			return null;
		}

	}

}
