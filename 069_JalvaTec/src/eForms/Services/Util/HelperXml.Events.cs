using System;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The event and contingency readings the callers take as string extensions; they hand on to
    /// EventsHelper and ContingencyHelper.
    /// </summary>
    public static partial class HelperXml
    {
        public static DateTime GetDHRegEvento(this string xmlRetEvent)
        {
            return EventsHelper.GetDHRegEvento(xmlRetEvent);
        }

        public static short GetEventSequentialNumber(this string xmlEvent)
        {
            return EventsHelper.GetEventSequentialNumber(xmlEvent);
        }

        public static string GetTpEvento(this string xmlEvent)
        {
            return EventsHelper.GetTpEvento(xmlEvent);
        }

        public static bool IsContingency(this string currentTpEmis, TorrelioJobVO job)
        {
            return ContingencyHelper.IsContingency(currentTpEmis, job);
        }
    }
}
