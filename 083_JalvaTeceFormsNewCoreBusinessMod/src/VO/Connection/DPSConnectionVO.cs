/*
 * DPS output connection holding a destination address and a printer. The constructor sets
 * ConnectionType to DPS.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class DPSConnectionVO : OutputConnectionVO
    {
        public DPSConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.DPS;
        }

        public virtual string DestAddress { get; set; }

        public virtual PrinterVO Printer { get; set; }
    }
}
