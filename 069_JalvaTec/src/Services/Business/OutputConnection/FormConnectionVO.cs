using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.OutputConnection
{
    /// <summary>
    /// Forms print-server output connection (the same settings 083's FormConnectionVO keeps for the
    /// new engine); the constructor fixes the type to Form.
    /// </summary>
    public class FormConnectionVO : OutputConnectionVO
    {
        public FormConnectionVO()
        {
            ConnectionType = OutputConnectionType.Form;
        }

        /// <summary>Tray or address the print server prints to.</summary>
        public string DestAddress { get; set; }

        public bool PrintDirect { get; set; }

        /// <summary>Directory the .fdf files are written to.</summary>
        public string LocalDirectory { get; set; }

        public int MaxDocumentsOnBatch { get; set; }

        public int BatchTimeout { get; set; }

        public bool SortDocuments { get; set; }

        public FormsSortEnum SortKind { get; set; }

        // The service layer and the connection DAO read and write these settings under these names; they are the same values.
        public string destAddress { get { return DestAddress; } set { DestAddress = value; } }

        public bool Print { get { return PrintDirect; } set { PrintDirect = value; } }

        public int MaxDocumentsOnLot { get { return MaxDocumentsOnBatch; } set { MaxDocumentsOnBatch = value; } }

        public int LotTimeout { get { return BatchTimeout; } set { BatchTimeout = value; } }
    }
}
