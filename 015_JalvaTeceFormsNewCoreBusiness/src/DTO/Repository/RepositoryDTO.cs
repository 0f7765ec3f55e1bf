/*
 * A plain carrier for one file bound for a repository, with its content, name, job, document key
 * and log-document id.
 */
namespace JalvaTec.eForms.New.Core.Business.DTO.Repository
{
    public class RepositoryDTO
    {
        public string FileContent { get; set; }

        public string FileName { get; set; }

        public long JobId { get; set; }

        public string DocumentKey { get; set; }

        public long LogDocumentId { get; set; }
    }
}
