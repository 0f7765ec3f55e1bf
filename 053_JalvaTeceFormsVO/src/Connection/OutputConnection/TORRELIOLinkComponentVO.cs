/*
 * Wraps one OutputConnectionVO, created empty at construction. Clone is shallow, so the copy and
 * the original share the same OutputConnectionVO instance, and changes made through either show in
 * both.
 */
using System;

namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public class TORRELIOLinkComponentVO : ICloneable
    {
        private OutputConnectionVO _OutputConnection = new OutputConnectionVO();
        public OutputConnectionVO OutputConnection
        {
            get { return _OutputConnection; }
            set { _OutputConnection = value; }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
