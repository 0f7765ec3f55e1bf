/*
 * Implicit values run from ReturnSend = 0 to ReturnPix = 16, so new members belong at the end if
 * stored values must keep their meaning.
 */
namespace JalvaTec.Services.Util
{
	public enum ERPCall
	{
		ReturnSend,
		ReturnCancel,
		ReturnInut,
		CallAbort,
        CallPrint,
		ReturnError,
		ReturnDPEC,
        CallSubstitute,
        ReturnEvent,
        ReturnProcEvent,
        ReturnRejectionADe, // Rejeição do ADe (Autorização do Download da NFe)
        ReturnEPEC,
        ReturnAuditorNFe,
        ReturnConsultNotClosed,
        ReturnBol,
        ReturnRecopi,
        ReturnPix
	}
}
