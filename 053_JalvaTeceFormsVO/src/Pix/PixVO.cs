/*
 * Carries the state of one Pix record: its identifiers, a processing status with a description,
 * start and end dates, the generated Pix outputs, and a consult counter with the time of the last
 * execution. Clone returns MemberwiseClone, a shallow copy.
 */
using JalvaTec.eForms.VO.PowerBI.Enum;
using System;

namespace JalvaTec.eForms.VO.Pix
{
    public class PixVO : ICloneable
    {
        public long Id { get; set; }
        public long LogDocId { get; set; }
        public string DocumentKey { get; set; }
        public string DadosPix { get; set; }
        public PixStatusEnum ProcessStatus { get; set; }
        public string StatusDescription { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string IdPix { get; set; }
        public string QrCode { get; set; }
        public string CopiaCola { get; set; }
        public string Cnpj { get; set; }
        public string TrackingCode { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// A new instance starts with zero consults and LastExecution at DateTime.MinValue, the
        /// earliest DateTime, so any real execution time compares as later.
        /// </summary>
        public int ConsultCount { get; set; } = 0;
        public DateTime LastExecution { get; set; } = DateTime.MinValue;
        public bool Remove { get; set; }
        public string retXml { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

    }
}
