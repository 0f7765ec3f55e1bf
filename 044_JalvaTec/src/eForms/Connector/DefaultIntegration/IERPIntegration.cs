/*
 * Declares the callbacks through which integration results are handed back: one per kind of
 * return, plus abort, connection and print notices. Most pass the returned XML as a string, and
 * every member carries the integrationID of the integration it belongs to.
 */
namespace JalvaTec.eForms.Connector.DefaultIntegration
{
    public interface IERPIntegration
    {
        void CallReturnSend(string xml, long integrationID);

        void CallReturnCancel(string xml, long integrationID);

        void CallReturnInut(string xml, long integrationID);

        void CallAbort(string key, long integrationID);

        void CallConnection(long integrationID);

        /// <summary>
        /// Unlike the other callbacks, this one passes the document key, a printed flag and the
        /// tpImp and tpOp values instead of a payload.
        /// </summary>
        void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationID);

        void CallReturnDPEC(string xml, long integrationID);

        void CallReturnEPEC(string xml, long integrationID);

        void CallReturnError(string txt, long integrationID);

        void CallSubstitute(string xml, long integrationID);

        void CallReturnEvent(string xml, long integrationID);

        void CallReturnProcEvent(string xml, long integrationID);

        void CallReturnRejectionADe(string xml, long integrationID);

        void CallReturnAuditorNFe(string xml, long integrationID);

        void CallReturnConsNotClosed(string xml, long integrationID);

        void CallReturnPix(string xml, long integrationID);
    }
}
