/*
 * Holds one NF-e event for the Cold module in a form XmlSerializer can write and read under a
 * ColdNFeEvent root. Each public property maps to an element of the same name and reads and writes
 * its own private field, with nothing checked or derived on the way.
 */
using JalvaTec.eForms.VO.Events;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Cold
{
    [Serializable]
    [XmlRoot("ColdNFeEvent")]
    public class ColdNFeEventVO
    {
        private long _eventId;

        private long _oId;

        private string _xmlProcEvento;

        private byte _tpEvento;

        private byte _nSeq;

        private long _nProt;

        private DateTime _dhRegEvento;

        #region Propriedades
        [XmlElement("EventId")]
        public long EventId
        {
            get => _eventId;
            set => _eventId = value;
        }

        [XmlElement("OId")]
        public long OId
        {
            get => _oId;
            set => _oId = value;
        }

        /// <summary>
        /// Kept as a string, so XmlSerializer writes the event XML as escaped element text, not as
        /// child nodes.
        /// </summary>
        [XmlElement("XmlProcEvento")]
        public string XmlProcEvento
        {
            get => _xmlProcEvento;
            set => _xmlProcEvento = value;
        }

        /// <summary>
        /// A byte, so only event type values from 0 to 255 can be held here.
        /// </summary>
        [XmlElement("TpEvento")]
        public byte TpEvento
        {
            get => _tpEvento;
            set => _tpEvento = value;
        }

        /// <summary>
        /// Also a byte, which caps the sequence number at 255.
        /// </summary>
        [XmlElement("NSeq")]
        public byte NSeq
        {
            get => _nSeq;
            set => _nSeq = value;
        }

        [XmlElement("NProt")]
        public long NProt
        {
            get => _nProt;
            set => _nProt = value;
        }

        /// <summary>
        /// XmlSerializer writes this DateTime in xs:dateTime form.
        /// </summary>
        [XmlElement("DhRegEvento")]
        public DateTime DhRegEvento
        {
            get => _dhRegEvento;
            set => _dhRegEvento = value;
        }

        /// <summary>
        /// Extra VO associado ao evento.
        /// </summary>
        [XmlIgnore]
        public EventExtraDocVO EventExtraDoc { get; set; }
        #endregion
    }
}
