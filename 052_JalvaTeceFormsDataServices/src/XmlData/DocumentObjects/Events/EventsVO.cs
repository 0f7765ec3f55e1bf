/*
 * Plain mutable record of one event: ids, type and sequence numbers as shorts, an optional
 * protocol number and status, dates, and string payloads such as the returned XML, file name and
 * tracking text. It contains no logic.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class EventsVO
    {
        public long EventID { get; set; }

        public short TpEvento { get; set; }

        public short NSeq { get; set; }

        public long? NProt { get; set; }

        public DateTime EventDate { get; set; }

        public long LogDocid { get; set; }

        public long ProcessDataID { get; set; }

        public short? CStat { get; set; }

        public bool Colded { get; set; }

        public DateTime? DHRegEvento { get; set; }

        public string DocumentLegacy { get; set; }

        public string RetXML { get; set; }

        public string FileName { get; set; }

        public string Tracking { get; set; }
    }
}
