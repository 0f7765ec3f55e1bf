/*
 * OutputConnectionVO extends ConnectionVO with an OutputConnectionType, which subclass
 * constructors set, and a member-by-member Clone.
 */
using System;

namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    [Serializable]
    public class OutputConnectionVO : ConnectionVO, ICloneable
    {
        private OutputConnectionType _ConnectionType;

        public OutputConnectionType ConnectionType
        {
            get { return _ConnectionType; }
            set { _ConnectionType = value; }
        }

        public object Clone()
        {
            // This copy is shallow: reference members of the clone point to the same objects as
            // the original.
            return this.MemberwiseClone();
        }
    }
}
