/*
 * Values run from All = 0, which is also the default, to Resent = 5.
 */
namespace JalvaTec.eForms.Services.Business.SELDERIX
{
	public enum SELDERIXFrontEndStatusVO
	{
		All,
		Uncorrected,
		Corrected,
		AuthorizedOrForbidden,
        Discarded,
		Resent,
	}
}
