using JalvaTec.eForms.VO.Connection.OutputConnection;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.OutputConnection
{
    public class MdfeConnectionVO : OutputConnectionVO
    {
        private int _numberLotsToOffline;

        public MdfeConnectionVO()
        {
            CurrentStatus = ConnectionStatus.Online;
            TimeLimitCanc = 1440;
            ConnectionType = OutputConnectionType.MDFe;
        }
        public int TimeLimitCanc { get; set; }
        public bool ControlCancelTime { get; set; }
        public string MdfeReceipt { get; set; }
        public string CabReceipt { get; set; }
        public string MdfeEvent { get; set; }
        public string CabEvents { get; set; }
        public string MdfeRegress { get; set; }
        public string CabRegress { get; set; }
        public string MdfeConsultation { get; set; }
        public string CabConsultation { get; set; }
        public string MdfeStatus { get; set; }
        public string CabStatus { get; set; }
        public string MdfeConsultNotClosed { get; set; }
        public string CabConsultNotClosed { get; set; }
        public string MdfeConsultDFe { get; set; }
        public string CabConsultDFe { get; set; }
        public string MdfeQrcode { get; set; }
        public string CabQrcode { get; set; }
        public int AmbientType { get; set; }
        public int Uf { get; set; }
        /// <summary>
        /// Never reads below 1: a stored 0 or negative value reads as 1, so setting 0 and then
        /// reading gives 1, while setting 3 reads as 3.
        /// </summary>
        public int NumberLotsToOffline { get { return _numberLotsToOffline > 0 ? _numberLotsToOffline : 1; } set { _numberLotsToOffline = value; } }
        public ConnectionStatus CurrentStatus { get; set; }
        public int TimeZone { get; set; }
        public string OfflineMsg { get; set; }
        public int ConnectionOfflineTime { get; set; }
        public string MdfeSynchronous { get; set; }
        public bool DontUseSoapHeader { get; set; }
        public string CabSynchronous { get; set; }

        /// <summary>
        /// Public field that starts as an empty list rather than null.
        /// </summary>
        public List<string> TagsToRemove = new List<string>();
    }
}
