/*
 * Output connection that writes to a file path; the constructor sets ConnectionType to File so
 * callers need not set it.
 */
using System;


namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class FileConnectionVO : OutputConnectionVO
    {

        #region Constructors

        /// <summary>
        /// Constructor Method.
        /// </summary>
        public FileConnectionVO()
        {
            ConnectionType = JalvaTec.eForms.New.Core.Business.Model.Enum.OutputConnectionType.File;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Get, Set output path.
        /// </summary>
        public virtual string OutputFilePath { get; set; }

        #endregion
    }
}
