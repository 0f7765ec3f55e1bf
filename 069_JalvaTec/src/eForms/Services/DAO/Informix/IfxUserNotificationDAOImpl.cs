/*
 * Inserts one row into TBUSERNOTIFICATION and then sets the new id on the given object.
 * ReceiverKind, Module and Status are stored as their GetHashCode values. The id lookup must run
 * after the insert on the same connection and transaction.
 */
using System;
using System.Data;
using JalvaTec.eForms.VO.UserNotification;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;

// ReSharper disable once CheckNamespace
namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxUserNotificationDAOImpl : AbstractUserNotificationDAOImpl
    {
        public override void Add(UserNotificationVO userNotification)
        {
            string sqlQuery = @"INSERT INTO TBUSERNOTIFICATION (RECEIVERID, KIND, RECEIVERKIND, XMLMESSAGE, MODULE, STATUS, CREATEDATE, EXPIRATIONDATE) VALUES ({0}RECEIVERID, {0}KIND, {0}RECEIVERKIND, {0}XMLMESSAGE, {0}MODULE, {0}STATUS, {0}CREATEDATE, {0}EXPIRATIONDATE)";
            sqlQuery = String.Format(sqlQuery, dbProvider.DBParameterPrefix());
            
            DataBaseParameters paramsQuery = new DataBaseParameters(DatabaseContext.Instance.Provider);
            paramsQuery.Add("RECEIVERID", (object)userNotification.ReceiverId);
            // KIND is always stored as 0, whatever the notification holds.
            paramsQuery.Add("KIND", (object)0);
            paramsQuery.Add("RECEIVERKIND", (object)userNotification.ReceiverKind.GetHashCode());
            paramsQuery.Add("XMLMESSAGE", (object)userNotification.XmlMessage);
            paramsQuery.Add("MODULE", (object)userNotification.Module.GetHashCode());
            paramsQuery.Add("STATUS", (object)userNotification.Status.GetHashCode());
            paramsQuery.Add("CREATEDATE", (object)userNotification.CreateDate);
            paramsQuery.Add("EXPIRATIONDATE", (object)userNotification.ExpirationDate);
            
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlQuery, paramsQuery, false);

            // GetIdentity is called with the same connection and transaction as the insert, so
            // that it sees the row just added.
            userNotification.Id = dbProvider.GetIdentity("TBUSERNOTIFICATION", dbConnection, dbTransaction);
        }
    }
}
