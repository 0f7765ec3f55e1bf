/*
 * Settings shared by electronic output connections; the constructor stores -1 in AmbientType, Uf
 * and NumberLotsToOffline as an unset value.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class EletronicOutputConnectionVO : OutputConnectionVO
    {
        int _numberLotsToOffline;
        /// <summary>
        /// Public Constructor.
        /// </summary>
        public EletronicOutputConnectionVO()
        {
            NumberLotsToOffline   = -1;
            Uf                    = -1;
            AmbientType           = -1;
        }

        /// <summary>
        /// Get, Set AmbientType.
        /// </summary>
        public virtual short AmbientType { get; set; }

        /// <summary>
        /// Get, Set Uf.
        /// </summary>
        public virtual short Uf { get; set; }

        /// <summary>
        /// Get, Set NumberLotsToOffline.
        /// </summary>
        public virtual int NumberLotsToOffline
        {
            get
            {
                // Any stored value of zero or below, including that -1, reads as 1; the setter
                // keeps the raw value, so a later positive value is returned as is.
                return _numberLotsToOffline > 0 ? _numberLotsToOffline : 1;
            }
            set
            {
                _numberLotsToOffline = value;
            }
        }
    }
}
