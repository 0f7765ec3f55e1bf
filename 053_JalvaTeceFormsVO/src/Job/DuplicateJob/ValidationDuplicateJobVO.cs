/*
 * Collects the error texts from validating one job row, one field per check, and joins them into a
 * single message. ToString builds that message afresh on each call, and ExistMessage reuses it to
 * tell whether any check failed, so a new error field counts only once it is also added to
 * ToString.
 */
using System.Text;

namespace JalvaTec.eForms.VO.Job.DuplicateJob
{
    public class ValidationDuplicateJobVO
    {
        public int RowIndex { get; set; }
        public string JobNameError { get; set; }
        public string InputFileError { get; set; }
        public string EventInputFileError { get; set; }
        public string JobKeyError { get; set; }
        public string EventJobKeyError { get; set; }
        public string InsertError { get; set; }
        public string CertificateError { get; set;}
        public string EmailError { get; set; }
        public string SenhaError { get; set; }
        public string CNPJError { get; set; }
        public string SefazError { get; set; }

        public ValidationDuplicateJobVO(int rowIndex)
        {
            this.RowIndex = rowIndex;
        }

        /// <summary>
        /// Appends each non-blank error on its own line in a fixed order that differs from the
        /// field order, with EventInputFileError coming after SenhaError. With only JobKeyError set
        /// to "Duplicate key", the result is that text followed by a newline.
        /// </summary>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(this.JobNameError)) msg.AppendLine(this.JobNameError);
            if (!string.IsNullOrWhiteSpace(this.InputFileError)) msg.AppendLine(this.InputFileError);
            if (!string.IsNullOrWhiteSpace(this.JobKeyError)) msg.AppendLine(this.JobKeyError);
            if (!string.IsNullOrWhiteSpace(this.EventJobKeyError)) msg.AppendLine(this.EventJobKeyError);
            if (!string.IsNullOrWhiteSpace(this.InsertError)) msg.AppendLine(this.InsertError);
            if (!string.IsNullOrWhiteSpace(this.CertificateError)) msg.AppendLine(this.CertificateError);
            if (!string.IsNullOrWhiteSpace(this.EmailError)) msg.AppendLine(this.EmailError);
            if (!string.IsNullOrWhiteSpace(this.SenhaError)) msg.AppendLine(this.SenhaError);
            if (!string.IsNullOrWhiteSpace(this.EventInputFileError)) msg.AppendLine(this.EventInputFileError);
            if (!string.IsNullOrWhiteSpace(this.CNPJError)) msg.AppendLine(this.CNPJError);
            if (!string.IsNullOrWhiteSpace(this.SefazError)) msg.AppendLine(this.SefazError);

            return msg.ToString();
        }

        /// <summary>
        /// True when at least one error field holds non-whitespace text; fields holding only
        /// whitespace are skipped by ToString, so they count as no error.
        /// </summary>
        public bool ExistMessage()
        {
            return
                !string.IsNullOrWhiteSpace(this.ToString());
        }
    }
}
