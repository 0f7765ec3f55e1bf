/*
 * Base type holding a code-to-text dictionary that subclasses fill through RegisterMessages.
 */
namespace JalvaTec.eFormsMessages
{
	using System.Collections.Generic;

	public abstract class AbstractMessageContentFactory
	{
		public IDictionary<int, string> messages = new Dictionary<int, string>();

		public abstract void RegisterMessages();
	}
}
