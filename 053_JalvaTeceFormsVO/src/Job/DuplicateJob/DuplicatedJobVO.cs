/*
 * Pairs a job with its row index and the validation result for that row.
 */
namespace JalvaTec.eForms.VO.Job.DuplicateJob
{
    public class DuplicatedJobVO
    {
        public int RowIndex { get; set; }

        public TorrelioJobVO Job { get; set; }

        public ValidationDuplicateJobVO Validation { get; set; }
    }
}
