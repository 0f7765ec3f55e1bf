/*
 * Record of one cleaning run: its start time, the parameters it ran with, the TotExc counters
 * named after tables, the loop counters and a current status text. Unlike DbCleaningParamsVO,
 * TipLimTLog is a string here. The end time is nullable, so a run can be recorded before it has
 * one.
 */
using System;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbHistoryCleaningVO
    {
        public long Id { get; set; }

        public DateTime HoraIniLim { get; set; }

        public int DiaVidDoc { get; set; }

        public int TotDiaExc { get; set; }

        public bool BulkLogged { get; set; }

        public bool LimTLog { get; set; }

        public string TipLimTLog { get; set; }

        public string DirBkpTLog { get; set; }

        public string NomjobTLog { get; set; }

        public bool PreserveRejecteds { get; set; }

        public long TotExcTbLogFilterDocument { get; set; }

        public long TotExcTbProcess { get; set; }

        public long TotExcTbProcessData { get; set; }

        public long TotLoopDocInvalidos { get; set; }

        public long TotExcTbEvent { get; set; }

        public long TotExcTbProcessLots { get; set; }

        public long TotExcTbLots { get; set; }

        public long TotExcTbLogDocumentPrinted { get; set; }

        public long TotExcTbImpression { get; set; }

        public long TotExcTbRelatedDocument { get; set; }

        public long TotExcTbLogDocMessage { get; set; }

        public long TotExcTbLogDocumentAction { get; set; }

        public long TotExcTBENTRYDOCUMENT { get; set; }

        public long TotExcTbLogDocument { get; set; }

        public long TotExcTbLogDocumentStatus { get; set; }

        public long TotLoopDocumentos { get; set; }

        private DateTime? horFimLim;

        /// <summary>
        /// The end time sits in a private field behind these two methods rather than a property, so
        /// serializers that read public properties, such as XmlSerializer, skip it.
        /// </summary>
        public DateTime? GetHorFimLim()
        {
            return horFimLim;
        }

        public void SetHorFimLim(DateTime? value)
        {
            this.horFimLim = value;
        }

        public string StatusAtual { get; set; }
    }
}
