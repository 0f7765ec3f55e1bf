using System;

namespace JalvaTec.DocSearch.Domain.VO
{
    /// <summary>
    /// A queued search: the web service header and message sent to SEFAZ, and the answer once
    /// processed. The ProtocolID is what the caller gets back to fetch the answer.
    /// </summary>
    public class DocSearchRequest : Entity
    {
        public virtual long ProtocolID { get; set; }

        /// <summary>Management group of the request (the state code of the web service).</summary>
        public virtual int GroupID { get; set; }

        /// <summary>Identification of the requester: the certificate to call the web service with.</summary>
        public virtual string Identify { get; set; }

        public virtual string HeaderIn { get; set; }

        public virtual string MessageIn { get; set; }

        public virtual string MessageOut { get; set; }

        public virtual DocSearchRequestStatusEnum Status { get; set; }

        public virtual DateTime Created { get; set; }

        public override string ToString()
        {
            return string.Format("ProtocolID: {0}, Identify: {1}, Status: {2}", ProtocolID, Identify, Status);
        }
    }
}
