/*
 * Holds one stored RECOPI request as read, updated and saved by RecopiSendManager: the request XML
 * sent to the service, the reply in RetXml, and the control code in Nprot once Processed. Status
 * tracks progress, and CstatError with ErrorDescription holds either the service's error code or a
 * local RecopiErrorEnum code.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    public class RecopiVO
    {
        #region Properties
        public long Id { get; set; }

        public long JobId { get; set; }

        public string InternalId { get; set; }

        public string RequestXml { get; set; }
        
        public string RetXml { get; set; }

        public RecopiStatusEnum Status { get; set; }

        public DateTime ProcessDate { get; set; }

        public string TpOp { get; set; }

        public string Nprot { get; set; }

        public string CnpjOrig { get; set; }

        public string CnpjOrigUF { get; set; }

        public string CnpjDest { get; set; }

        public string CnpjDestUF { get; set; }

        public int? CstatError { get; set; }

        public string ErrorDescription { get; set; }
        #endregion
        #region Constructor

        public RecopiVO()
        {

        }
        #endregion

    }
}
