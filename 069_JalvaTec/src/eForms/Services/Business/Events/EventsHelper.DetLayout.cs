using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Events
{
    /// <summary>
    /// The layout of each labelled detail field of an event (the colNumber and lineCount the archive viewer writes beside
    /// each label of GetEventDetEventDisplayName): one entry per field key of that map, markers left out.
    /// </summary>
    public static partial class EventsHelper
    {
        // The layout values of the print layout are not known from the code: a field takes one line of 50 columns; the
        // free-text fields (justifications, corrections, conditions of use, observations, history) the whole width.
        private static readonly HashSet<string> FreeTextFields = new HashSet<string>
        {
            "xCorrecao", "xCondUso", "xJust", "xJustMotivo", "xObs", "xHistorico", "xRegistro", "xMotivo", "justStatus"
        };

        public static Dictionary<string, string> GetEventDetEventColNumberProperty(EventEnum tpEvento)
        {
            return GetEventDetEventLayout(tpEvento, key => FreeTextFields.Contains(key) ? "100" : "50");
        }

        public static Dictionary<string, string> GetEventDetEventLineCountProperty(EventEnum tpEvento)
        {
            return GetEventDetEventLayout(tpEvento, key => key == "xCondUso" ? "5" : FreeTextFields.Contains(key) ? "2" : "1");
        }

        private static Dictionary<string, string> GetEventDetEventLayout(EventEnum tpEvento, System.Func<string, string> value)
        {
            var layout = new Dictionary<string, string>();
            foreach (string key in GetEventDetEventDisplayName(tpEvento).Keys)
                if (!key.StartsWith("@"))
                    layout.Add(key, value(key));
            return layout;
        }
    }
}
