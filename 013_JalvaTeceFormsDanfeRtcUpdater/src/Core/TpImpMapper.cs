/*
 * Maps a printing type code to a form layout. TryParse accepts only the integers 0 to 3 and casts
 * them to TpImpKind. ToLayout maps None, Landscape and Simplified to their layouts and any other
 * kind to Portrait.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public static class TpImpMapper
    {
        public static FormLayoutKind ToLayout(TpImpKind tpImp)
        {
            switch (tpImp)
            {
                case TpImpKind.None:
                    return FormLayoutKind.None;
                case TpImpKind.Landscape:
                    return FormLayoutKind.Landscape;
                case TpImpKind.Simplified:
                    return FormLayoutKind.PreserveSimplified;
                default:
                    return FormLayoutKind.Portrait;
            }
        }

        public static bool TryParse(string value, out TpImpKind kind)
        {
            // Kind stays Portrait whenever false is returned, for example for "7" or "x".
            kind = TpImpKind.Portrait;
            int code;
            if (!int.TryParse(value, out code)) return false;
            if (code < 0 || code > 3) return false;
            kind = (TpImpKind)code;
            return true;
        }
    }
}
