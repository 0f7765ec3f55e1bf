/*
 * Pairs a database input connection with the executor that registered it, so one connection may
 * appear once per executor.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseInput
{
    public sealed class DbInputConnectionOrganizerVO
    {
        public long ExecutorId { get; set; }

        public DataBaseInputConnectionVO dbInputConnection { get; set; }
    }
}
