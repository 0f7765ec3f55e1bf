/*
 * Implicit values are NFe = 0, CTe = 1, NFeInput = 2 and MDFe = 3; reordering the members changes
 * them.
 */
namespace JalvaTec.Services.Util
{
	public enum DocumentType
	{
		NFe,
		CTe,
		NFeInput,
		MDFe
	}
}
