/*
 * Maps a ParserType value to a newly created instance of the matching IParser implementation, so
 * every call returns a fresh parser chosen by enum.
 */
using JalvaTec.Services.Parser.CTE;
using JalvaTec.Services.Parser.MDFE;
using JalvaTec.Services.Parser.NFE;
using JalvaTec.Services.Parser.SPL;
using JalvaTec.Services.Parser.TXT;
using JalvaTec.Services.Parser.XML;
using System;

namespace JalvaTec.Services.Parser
{
	public class Parser
	{
		public static IParser GetParser(ParserType parser)
		{
			switch (parser)
			{
				case ParserType.SPLParser:
					return new SPLParser();
				case ParserType.TXTParser:
					return new TXTParser();
				case ParserType.NFeParser:
					return new NFeParser();
				case ParserType.CTeParser:
					return new CTeParser();
				case ParserType.XMLParser:
					return new XMLParser();
				case ParserType.EntryXMLParser:
					return new EntryXMLParser();
				case ParserType.MDFeParser:
					return new MDFeParser();
				default:
					// Any value without a case here, including an integer cast to ParserType that
					// names no member, throws a plain Exception instead of returning null.
					throw new Exception("invalid parser");
			}
		}
	}
}
