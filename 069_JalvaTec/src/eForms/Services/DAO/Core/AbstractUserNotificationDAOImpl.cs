/*
 * Stores, reads, marks and deletes user notifications in TBUSERNOTIFICATION through the inherited
 * connection, transaction and provider. Enum fields are written as their integer values via
 * GetHashCode and read back in FillUserNotification by casting an Int16 column value to the enum;
 * GetAll and GetById both build their results through that mapper. Add inserts the row and then
 * asks the provider for the new identity on the same connection and transaction. Expired rows are
 * removed by comparing EXPIRATIONDATE with the current local time.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.UserNotification;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractUserNotificationDAOImpl : AbstractDAOImpl, IUserNotificationDAO
    {
        public virtual void Add(UserNotificationVO userNotification)
        {
            // The {0} placeholders are replaced with the provider's parameter prefix by the
            // string.Format call below.
            string sql = "INSERT INTO TBUSERNOTIFICATION (RECEIVERID, RECEIVERKIND, XMLMESSAGE, MODULE, STATUS, CREATEDATE, EXPIRATIONDATE) VALUES ({0}RECEIVERID, {0}RECEIVERKIND, {0}XMLMESSAGE, {0}MODULE, {0}STATUS, {0}CREATEDATE, {0}EXPIRATIONDATE)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parms.Add("RECEIVERID", userNotification.ReceiverId);
            // GetHashCode on an enum yields its underlying integer, which is what these columns
            // hold and what FillUserNotification casts back.
            parms.Add("RECEIVERKIND", userNotification.ReceiverKind.GetHashCode());
            parms.Add("XMLMESSAGE", userNotification.XmlMessage);
            parms.Add("MODULE", userNotification.Module.GetHashCode());
            parms.Add("STATUS", userNotification.Status.GetHashCode());
            parms.Add("CREATEDATE", userNotification.CreateDate);
            parms.Add("EXPIRATIONDATE", userNotification.ExpirationDate);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parms, false);
            // The new ID is read after the insert through the same connection and transaction, and
            // written back to the passed object.
            userNotification.Id = this.dbProvider.GetIdentity("TBUSERNOTIFICATION", dbConnection, dbTransaction);
        }

        public void Delete(long id)
        {
            string sql = string.Format("DELETE FROM TBUSERNOTIFICATION WHERE ID = {0}ID", dbProvider.DBParameterPrefix());
            DataBaseParameters parms = new DataBaseParameters();
            // CreateParameter fixes the type as Int64 rather than leaving it to be inferred from
            // the value.
            parms.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parms, false);
        }

        /// <summary>
        /// Maps one row to a UserNotificationVO; a DBNull in any column except XMLMESSAGE makes its
        /// Convert call throw, while a DBNull XMLMESSAGE becomes an empty string.
        /// </summary>
        private UserNotificationVO FillUserNotification(DataRow row)
        {
            UserNotificationVO userNotification = new UserNotificationVO()
            {
                Id = Convert.ToInt64(row["Id"]),
                ReceiverId = Convert.ToInt64(row["RECEIVERID"]),
                ReceiverKind = ((NotificationReceiverKindEnum)Convert.ToInt16(row["RECEIVERKIND"])),
                XmlMessage = Convert.ToString(row["XMLMESSAGE"]),
                Module = ((NotificationModuleEnum)Convert.ToInt16(row["MODULE"])),
                Status = ((NotificationStatusEnum)Convert.ToInt16(row["STATUS"])),
                CreateDate = Convert.ToDateTime(row["CREATEDATE"]),
                ExpirationDate = Convert.ToDateTime(row["EXPIRATIONDATE"])
            };
            return userNotification;
        }

        public IEnumerable<UserNotificationVO> GetAll(NotificationReceiverKindEnum receiverKind, long receiverId, NotificationModuleEnum module)
        {
            string prefix = dbProvider.DBParameterPrefix();
            // Returns notifications for one receiver and module, newest first, or an empty list
            // when none match.
            string sql = "SELECT ID, RECEIVERID, RECEIVERKIND, XMLMESSAGE, MODULE, STATUS, CREATEDATE, EXPIRATIONDATE " +
                         "FROM TBUSERNOTIFICATION " +
                         "WHERE RECEIVERKIND = " + prefix + "RECEIVERKIND AND RECEIVERID = " + prefix + "RECEIVERID AND MODULE = " + prefix + "MODULE " +
                         "ORDER BY CREATEDATE DESC";

            DataBaseParameters parms = new DataBaseParameters();
            parms.Add(dbProvider.CreateParameter("RECEIVERKIND", receiverKind.GetHashCode(), ParameterDirection.Input, DbType.Int32));
            parms.Add(dbProvider.CreateParameter("RECEIVERID", receiverId, ParameterDirection.Input, DbType.Int32));
            parms.Add(dbProvider.CreateParameter("MODULE", module.GetHashCode(), ParameterDirection.Input, DbType.Int32));

            DataSet storedNotifications = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parms);
            List<UserNotificationVO> userNotifications = new List<UserNotificationVO>();
            foreach (DataRow row in storedNotifications.Tables[0].Rows)
            {
                userNotifications.Add(FillUserNotification(row));
            }

            return userNotifications;
        }

        public UserNotificationVO GetById(long id)
        {
            string prefix = dbProvider.DBParameterPrefix();
            string sql = "SELECT ID, RECEIVERID, RECEIVERKIND, XMLMESSAGE, MODULE, STATUS, CREATEDATE, EXPIRATIONDATE " +
                         "FROM TBUSERNOTIFICATION " +
                         "WHERE ID = " + prefix + "ID";

            DataBaseParameters parms = new DataBaseParameters();
            parms.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));

            DataSet storedNotification = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parms);
            // Returns null when no row has the given ID.
            return storedNotification.Tables[0].Rows.Count > 0 ? FillUserNotification(storedNotification.Tables[0].Rows[0]) : null;
        }

        public virtual void DeleteAllExpirated()
        {
            // Rows whose expiration is strictly before DateTime.Now, in local time, are removed; a
            // row expiring at that exact instant stays.
            string sql = "DELETE FROM TBUSERNOTIFICATION " +
                         "WHERE EXPIRATIONDATE < " + dbProvider.DBParameterPrefix() + "EXPIRATIONDATE";
            DataBaseParameters parms = new DataBaseParameters();
            parms.Add(dbProvider.CreateParameter("EXPIRATIONDATE", DateTime.Now, ParameterDirection.Input, DbType.DateTime));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parms, false);
        }

        public virtual void SetAsRead(long id)
        {
            // Sets STATUS to 1 whatever its current value; an ID that matches no row changes
            // nothing.
            string sql = string.Format("UPDATE TBUSERNOTIFICATION SET STATUS = 1 " +
                                       "WHERE ID = " + dbProvider.DBParameterPrefix() + "ID");
            DataBaseParameters parms = new DataBaseParameters();
            parms.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parms, false);
        }
    }
}
