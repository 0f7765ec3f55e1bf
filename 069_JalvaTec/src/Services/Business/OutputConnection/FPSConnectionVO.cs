/*
 * Holds the settings for an FPS output connection: a destination address and a printer, read and
 * written through plain properties, with the connection type fixed at construction.
 */
using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Printer;

namespace JalvaTec.Services.Business.OutputConnection
{
    public class FPSConnectionVO : OutputConnectionVO
    {
        private PrinterVO _printer;
        private String _destAddress = JalvaTec.eForms.VO.Util.InitField.iTextOpt;

        public FPSConnectionVO()
        {
            // Setting the type here means every new instance is already tagged FPS.
            this.ConnectionType = OutputConnectionType.FPS;
        }

        public String DestAddress { get { return _destAddress; } set { _destAddress = value; } }

        public PrinterVO Printer { get { return _printer; } set { _printer = value; } }
    }
}
