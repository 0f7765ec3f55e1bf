/*
 * Declares a parser whose only inputs and outputs are these settable properties, because Parser()
 * takes no arguments and returns nothing.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Parser
{
	public interface IParser
	{
		string Document { get; set; }
		string DocumentPath{ get; set; }
		string DocumentUser{ get; set; }
		string DocumentData{ get; set; }
		List<String> xmlData{ get; set; }
		ProcessorEnum ProcessorType{ get; set; }
		TorrelioJobVO TorrelioJob{ get; set; }

		void Parser();
	}
}
