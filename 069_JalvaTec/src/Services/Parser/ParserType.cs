/*
 * Implicit values run from 0 to 6, with MDFeParser = 6; inserting a member shifts every value
 * after it.
 */
namespace JalvaTec.Services.Parser
{
	public enum ParserType
	{
		SPLParser,
		TXTParser,
		NFeParser,
		CTeParser,
		XMLParser,
		EntryXMLParser,
        MDFeParser
	}
}
