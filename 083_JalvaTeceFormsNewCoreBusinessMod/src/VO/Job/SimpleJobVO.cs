/*
 * Light job record with an executor id, kind, id, name, integration file and integration id.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class SimpleJobVO
    {
        /// <summary>
        /// Unset executor and integration ids read as -1, not 0.
        /// </summary>
        public SimpleJobVO()
        {
            IntegrationId = -1;
            ExecutorId = -1;
        }

        public long ExecutorId { get; set; }

        public TorrelioJobTypeEnum Kind { get; set; }

        public int Id { get; set; }

        public string JobName { get; set; }

        public string FileIntegration { get; set; }

        public long IntegrationId { get; set; }


    }
}
