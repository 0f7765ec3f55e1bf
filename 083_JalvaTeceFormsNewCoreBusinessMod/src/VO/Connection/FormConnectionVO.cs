using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Form print connection; the constructor fixes the type to Form. The batch and sort settings
    /// have no defaults here, so they start at 0/false.
    /// </summary>
    public class FormConnectionVO : OutputConnectionVO
    {
        #region Constructors

        /// <summary>
        /// Constructor Method.
        /// </summary>
        public FormConnectionVO()
        {
            ConnectionType = JalvaTec.eForms.New.Core.Business.Model.Enum.OutputConnectionType.Form;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Get, Set Tray where print.
        /// </summary>
        public virtual string DestAddress { get; set; }

        /// <summary>
        /// Get, Set print direct.
        /// </summary>
        public virtual bool PrintDirect { get; set; }

        /// <summary>
        /// Get, Set Directory to write .fdf files (cheat to print).
        /// </summary>
        public virtual string LocalDirectory { get; set; }

        /// <summary>
        /// Get, Set MaxDocumentsOnBatch.
        /// </summary>
        public virtual int MaxDocumentsOnBatch { get; set; }

        /// <summary>
        /// Get, Set BatchTimeout.
        /// </summary>
        public virtual int BatchTimeout { get; set; }

        /// <summary>
        /// Get, Set SortDocuments.
        /// </summary>
        public virtual bool SortDocuments { get; set; }

        /// <summary>
        /// Get, Set SortKind.
        /// </summary>
        public virtual FormsSortEnum SortKind { get; set; }

        #endregion
    }
}
