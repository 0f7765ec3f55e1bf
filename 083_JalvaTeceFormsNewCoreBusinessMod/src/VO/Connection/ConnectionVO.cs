using System;
using JalvaTec.eForms.New.Core.VO;


namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define the Connection VO.
    /// <sourcefile>Core/Business/Model/VO/ConnectionVO.cs</sourcefile>
    /// </summary>
    [Serializable]
    public class ConnectionVO : Entity
    {
        #region Public Properties

        /// <summary>
        /// Get, Set the Name of the Connection.
        /// </summary>
        public virtual string Name { get; set; }

        #endregion
    }
}
