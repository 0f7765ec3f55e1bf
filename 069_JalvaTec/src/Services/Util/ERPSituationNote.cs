/*
 * Implicit values run from Send = 0 to ADe = 9; inserting a member renumbers every member after
 * it.
 */
namespace JalvaTec.Services.Util
{
	public enum ERPSituationNote
	{
		Send,
		Cancel,
		Reject,
		CancelCut,
		Event,
		ProcEvent,
        DestConsult,
        AuditorNFe,
        DFe,
        ADe
	}
}
