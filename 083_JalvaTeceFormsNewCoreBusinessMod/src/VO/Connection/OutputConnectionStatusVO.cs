using System;
using JalvaTec.eForms.New.Core.VO;


namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define Output Connection Status for GetOutputConnectionsStatus method
    /// <sourcefile>Core/Business/Model/VO/OutputConnectionStatusVO.cs</sourcefile>
    /// </summary>
    [Serializable]
    public class OutputConnectionStatusVO : Entity
    {
        /// <summary>
        /// Get, Set the ConnectionID
        /// </summary>
        public virtual long ConnectionID { get; set; }

        /// <summary>
        /// Get, Set the ConnectionName
        /// </summary>
        public virtual string ConnectionName { get; set; }

        /// <summary>
        /// Get, Set the CertName
        /// </summary>
        public virtual string CertName { get; set; }

        /// <summary>
        /// Get, Set the ConnectionStatus
        /// </summary>
        public virtual int Status { get; set; }
    }
}
