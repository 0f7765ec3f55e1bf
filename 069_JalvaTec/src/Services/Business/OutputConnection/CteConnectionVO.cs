/*
 * Configuration for a CTe output connection. It adds many pairs of a service string and a header
 * string (such as receipt, events, canceling, consultation, status and QR code) to the base
 * output-connection settings, along with environment and state codes, time limits and an
 * offline-switch window. The constructor fixes the connection type as CTe, starts it Online and
 * seeds the defaults. NumberLotsToOffline filters the value it stores, so callers never read a
 * number below 1.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.OutputConnection
{
    public class CteConnectionVO : OutputConnectionVO
    {
        public int ConnectionOfflineDelay { get; set; } = 500;
        public List<string> TagsToRemove = new List<string>();

        public CteConnectionVO()
        {
            ConnectionType = OutputConnectionType.CTe;
            CurrentStatus = ConnectionStatus.Online;
            // The getter turns this -1 into 1, so callers see 1 until a positive value is
            // assigned.
            NumberLotsToOffline = -1;
            NumberCstatTolerated = 3;
            ambientType = -1;
            uf = -1;
            TimeLimitCanc = 1440;
            ChangeStatusToOffline = false;
            // The start and end make a one-minute window that ends when the object is built, so it
            // has already passed by the time the object is used.
            ChangeStatusToOfflineStart = DateTime.Now.AddMinutes(-1);
            ChangeStatusToOfflineEnd = DateTime.Now;
            ConnectionCte400 = false;
            
        }

        #region Novos Atributos

        public ConnectionStatus CurrentStatus { get; set; }
        private int _numberLotsToOffline;

        public int NumberLotsToOffline
        {
            // Zero or any negative value, including the constructor's -1, reads back as 1. For
            // example, setting 5 reads 5 and setting 0 reads 1.
            get { return _numberLotsToOffline > 0 ? _numberLotsToOffline : 1; }
            set { _numberLotsToOffline = value; }
        }

        public int NumberCstatTolerated { get; set; }

        public string cteReceipt { get; set; }
        public string cteReceiptEvents { get; set; }
        public string CabReceipt { get; set; }
        public string CabReceiptEpec { get; set; }

        public string CteReceiptEpec { get; set; }
        public string CabReceiptEvents { get; set; }
        public string cteRegress { get; set; }

        public string CabRegress { get; set; }
        public string CteSynchronous { get; set; }
        public string CabSynchronous { get; set; }
        public virtual string CteSimpReceipt { get; set; }
        public virtual string CabVersionReceiptCTeSimp { get; set; }
        public string cteCanceling { get; set; }
        public string CabCanceling { get; set; }
        public string cteConsultation { get; set; }
        public string CabConsultation { get; set; }
        public string cteNullify { get; set; }
        public string CabNullify { get; set; }
        public string cteStatus { get; set; }
        public string CabStatus { get; set; }

        public int ambientType { get; set; }
        public int uf { get; set; }

        public int TimeZone { get; set; } = 0;
        public int TimeZoneEpec { get; set; } = 0;

        public int TimeLimitCanc { get; set; }

        public bool UseOnlyDefaultNamespace { get; set; }
        public bool ConnectionCte400 { get; set; }
        public bool ControlCancelTime { get; set; }

        public string CabEvents { get; set; }
        public string OfflineMsg { get; set; }

       


        public bool UseEPECAuthorizationDate { get; set; }
        public bool ChangeStatusToOffline { get; set; }
        public DateTime ChangeStatusToOfflineStart { get; set; }
        public DateTime ChangeStatusToOfflineEnd { get; set; }

        public bool RemoveEventNamespaces { get; set; }
        public int ConnectionOfflineTime { get; set; }

        public string cteDFeConsultation { get; set; }
        public string CabDFeConsultation { get; set; }

        public string cteQrcode { get; set; }
        public string CabQrcode { get; set; }
        #endregion
    }
}
