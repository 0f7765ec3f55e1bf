using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Cache;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Cache update events (TBCACHEUPDATES): the rows other instances leave when they change an
    /// entity a cache holds; each reader deletes the ones it has applied.
    /// </summary>
    public abstract class AbstractCacheUpdateEventDAOImpl : AbstractDAOImpl, ICacheUpdateEventDAO
    {
        public virtual List<CacheUpdateEventVO> GetAll()
        {
            string sql = "SELECT ID, ENTITYID, ENTITYKIND, OPERATIONKIND, INSTANCEID, CREATEDATE FROM TBCACHEUPDATES ORDER BY ID";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            var events = new List<CacheUpdateEventVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                events.Add(new CacheUpdateEventVO
                {
                    Id = Convert.ToInt64(row["ID"]),
                    EntityId = Convert.ToInt64(row["ENTITYID"]),
                    EntityKind = (EntityKindEnum)Convert.ToInt32(row["ENTITYKIND"]),
                    OperationKind = (OperationKindEnum)Convert.ToInt32(row["OPERATIONKIND"]),
                    InstanceId = row.IsNull("INSTANCEID") ? (long?)null : Convert.ToInt64(row["INSTANCEID"]),
                    CreateDate = Convert.ToDateTime(row["CREATEDATE"])
                });
            }
            return events;
        }

        public virtual void Delete(long id)
        {
            string sql = string.Format("DELETE FROM TBCACHEUPDATES WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ID", id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
        }
    }
}
