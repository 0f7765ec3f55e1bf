using JalvaTec.eForms.New.Core.Business.Model.VO.Print;


namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Connection to a printer, given by an address and the printer details.
    /// </summary>
    public class FPSConnectionVO : OutputConnectionVO
    {

        #region Public Properties
        /// <summary>
        /// Get, Set printer address.
        /// </summary>
        public virtual string DestAddress { get; set; }

        /// <summary>
        /// Get, Set printer information.
        /// </summary>
        public virtual PrinterVO Printer { get; set; }

        #endregion

    }
}
