/*
 * Serializable base for output connections. It adds only ConnectionType, which the derived
 * connection classes set in their constructors.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    [Serializable]
    public class OutputConnectionVO : ConnectionVO
    {
        public virtual OutputConnectionType ConnectionType { get; set; }
    }
}
