/*
 * Holds settings for a CNPJ and series, plus the id of the last statistics record.
 */
namespace JalvaTec.eForms.VO.DocNumberFailure
{
    public class DocNumberFailureConfigVO
    {
        public long Id { get; set; }

        public string CNPJ { get; set; }

        public short Serie { get; set; }

        public long LastStatisticsId { get; set; }
    }
}
