/*
 * Records one document number checked for a CNPJ and series: its key, verify and emission dates,
 * status, rejection text, cStat and statistic link, with the model defaulting to 55 unless a
 * caller sets it.
 */
using System;

namespace JalvaTec.eForms.VO.DocNumberFailure
{
    public class DocNumberFailureVO
    {
        public DocNumberFailureVO()
        {
            this.Model = 55;
        }

        public long Id { get; set; }

        public string CNPJ { get; set; }

        public short Serie { get; set; }

        public int DocumentNumber { get; set; }

        public string DocumentKey { get; set; }

        public DateTime VerifyDate { get; set; }

        public DateTime? EmissionDate { get; set; }

        public int? EmissionType { get; set; }

        public DocNumberFailureStatusEnum Status { get; set; }

        public string RejectionReason { get; set; }

        public int? cStat { get; set; }

        public long? StatisticIdNullable { get; set; }

        /// <summary>
        /// Non-null view of StatisticIdNullable: reading gives 0 when it is unset, and writing 0 or
        /// a negative stores null, so setting -5 and then reading returns 0.
        /// </summary>
        public long StatisticId
        {
            get => this.StatisticIdNullable.HasValue ? this.StatisticIdNullable.Value : 0;
            set => this.StatisticIdNullable = value > 0 ? value : (long?)null;
        }

        public short Model { get; set; }
    }
}
