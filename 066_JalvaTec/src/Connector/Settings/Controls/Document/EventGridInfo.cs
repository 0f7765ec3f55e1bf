/*
 * Carries one event row for a grid, converting nullable database values for event type and
 * sequence number into an enum and an int.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    public class EventGridInfo
    {
        public EventGridInfo(string DocumentKey, string Document, object TpEvento, object NSeq)
        {
            this.DocumentKey = DocumentKey;
            this.Document = Document;

            int tpEvento;

            if (TpEvento != DBNull.Value)
            {
                // On DBNull the property keeps its default 0, and text that fails to parse also
                // gives 0, since TryParse outputs 0 then.
                int.TryParse(TpEvento.ToString(), out tpEvento);

                this.TpEvento = (EventEnum)tpEvento;
            }

            int nSeq;

            if (NSeq != DBNull.Value)
            {
                int.TryParse(NSeq.ToString(), out nSeq);

                this.NSeq = nSeq;
            }
        }

        public string DocumentKey { get; set; }
        public string Document { get; set; }

        public EventEnum TpEvento { get; set; }

        public int NSeq { get; set; }
    }
}
