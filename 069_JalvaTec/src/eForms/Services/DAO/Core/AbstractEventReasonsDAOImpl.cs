/*
 * Keeps the TBEVENTREASON table in step with a list of EventReasonsVO objects and reads it back.
 * UpdateEventReasons replaces the whole table, while FindAllEventReasons and FindEventReasonsByID
 * run a SELECT and hand each row to FillEventReasons, which maps ID, NAME, MESSAGE and KIND onto a
 * new object. All statements run on the inherited connection and transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Business.EventReasons;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractEventReasonsDAOImpl : AbstractDAOImpl, IEventReasonsDAO
    {
        public void UpdateEventReasons(List<EventReasonsVO> reasons)
        {
            // Every row is deleted before the list is inserted, so the table ends up holding just
            // the given reasons, and an empty list leaves it empty. Both steps run on
            // dbTransaction.
            var query = $@"DELETE FROM TBEVENTREASON ";

            DataBaseHelper.ExecuteNonQuery(
                dbConnection,
                dbTransaction,
                CommandType.Text,
                query);

            foreach (EventReasonsVO reason in reasons)
            {
                // The doubled braces survive the interpolated verbatim string as {0}, which
                // string.Format then replaces with the provider's parameter prefix.
                query = $@"INSERT INTO TBEVENTREASON (NAME, MESSAGE, KIND)
                           VALUES ({{0}}NAME, {{0}}MESSAGE, {{0}}KIND)";
                query = string.Format(query, dbProvider.DBParameterPrefix());

                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("NAME", reason.Name);
                parameters.Add("MESSAGE", reason.Message);
                // KIND is stored as the enum's GetHashCode value, and FillEventReasons casts the
                // stored integer back to TypeEventReasonEnum.
                parameters.Add("KIND", reason.Kind.GetHashCode());

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                                                CommandType.Text,
                                                query,
                                                parameters,
                                                false);
            }
        }

        public List<EventReasonsVO> FindAllEventReasons()
        {
            var query = @"SELECT * FROM TBEVENTREASON ORDER BY ID ASC";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        query);

            List<EventReasonsVO> eventReasons = new List<EventReasonsVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                EventReasonsVO eventReason = new EventReasonsVO();
                FillEventReasons(dr, eventReason);
                eventReasons.Add(eventReason);
            }

            return eventReasons;
        }

        public EventReasonsVO FindEventReasonsByID(long id)
        {
            var query = $@"SELECT * FROM TBEVENTREASON WHERE ID = {dbProvider.DBParameterPrefix()}ID";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        query,
                                                        parameters);

            // Only the first returned row is mapped; when no row matches, null is returned instead
            // of an object.
            if (ds.Tables[0].Rows.Count > 0)
            {
                EventReasonsVO eventReason = new EventReasonsVO();
                FillEventReasons(ds.Tables[0].Rows[0], eventReason);
                return eventReason;
            }
            else
                return null;
        }

        /// <summary>
        /// Fills the given object in place; Convert.ToString turns a DBNull NAME or MESSAGE into an
        /// empty string, while Convert.ToInt64 and Convert.ToInt32 throw on a DBNull ID or KIND.
        /// </summary>
        private void FillEventReasons(DataRow dr, EventReasonsVO eventReason)
        {
            eventReason.Id = Convert.ToInt64(dr["ID"]);
            eventReason.Name = Convert.ToString(dr["NAME"]);
            eventReason.Message = Convert.ToString(dr["MESSAGE"]);
            eventReason.Kind = (TypeEventReasonEnum)Convert.ToInt32(dr["KIND"]);
        }
    }
}
